using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level map: shows each level's state, moves the map's truck to the current level and opens the
/// kitchen.
/// </summary>
public class LevelManager : MonoBehaviour
{
    [Header("Scripts")]
    public Level[] levels;

    [Header("GameObjects")]
    public GameObject truck;
    public GameObject loadingScreen;

    [Header("UI Stuff")]
    public ScrollRect scrollRect;

    public void playAnimationsOfLevel()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].playAnimations();
        }
    }

    public void runTruckAnimation(int levelNumber, float valueOfScroll)
    {
        SoundManager.instance.truckSound();
        scrollRect.horizontalNormalizedPosition = valueOfScroll;
        LeanTween.move(truck, levels[levelNumber - 1].transform.position, 1f);
    }

    public void LoadingScreen()
    {
        loadingScreen.SetActive(true);
        Application.LoadLevel(1);
    }
}
