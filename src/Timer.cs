using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level clock: counts down in whole seconds, ticks in the last ten and ends the level at zero.
/// </summary>
public class Timer : MonoBehaviour
{
    [Header("Scripts")]
    public UiManagerGamePlayScript uiManager;

    [Header("UI Stuff")]
    public Text timeText;

    [Header("Coroutines")]
    public Coroutine clockCoroutine;

    public void runClock(int seconds)
    {
        clockCoroutine = StartCoroutine(countDown(seconds));
    }

    public void stopTime()
    {
        StopCoroutine(clockCoroutine);
    }

    IEnumerator countDown(int seconds)
    {
        while (seconds > 0)
        {
            timeText.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
            if (seconds <= 10)
            {
                SoundManager.instance.clockSound();
            }
            yield return new WaitForSeconds(1);
            seconds--;
        }

        timeText.text = "0:00";
        uiManager.timeOverDoGameComplete();
    }
}
