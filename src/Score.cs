/*
 * Shows the saved total score on start; addScore adds to the total saved in PlayerPrefs and shows
 * the new sum at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    [Header("UI Stuff")]
    public Text scoreText;

    void Start()
    {
        scoreText.text = PlayerPrefs.GetInt(GameConstants.totalScore, 0).ToString();
    }

    public void addScore(int score)
    {
        int totalScore = PlayerPrefs.GetInt(GameConstants.totalScore, 0) + score;
        PlayerPrefs.SetInt(GameConstants.totalScore, totalScore);
        scoreText.text = totalScore.ToString();
    }
}
