using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's earned coins and tips; what is earned goes into the saved total at once.
/// </summary>
public class Coins : MonoBehaviour
{
    [Header("UI Stuff")]
    public Text coinsText;

    [Header("Variables")]
    public int earnedCoins;
    public int earnedTip;

    void Update()
    {
        // The total also changes outside this script, when an item is unlocked or bought.
        coinsText.text = PlayerPrefs.GetInt(GameConstants.totalCoins, 0).ToString();
    }

    public void addCoins(int coins, int tip)
    {
        earnedCoins += coins;
        earnedTip += tip;
        PlayerPrefs.SetInt(GameConstants.totalCoins, PlayerPrefs.GetInt(GameConstants.totalCoins, 0) + coins + tip);
    }

    public void subtractCoins(int coins)
    {
        SoundManager.instance.coinsSubtractSound();
        earnedCoins -= coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, PlayerPrefs.GetInt(GameConstants.totalCoins, 0) - coins);
    }
}
