/*
 * Shows guided steps: each step first clears the one shown, then after its delay lights one
 * background, shows a message and either pulses the hand on one position or moves it back and
 * forth between two.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guided steps of the first levels: a hand that taps on one place or moves from one place to
/// another, a highlighting background and a message. A new step replaces the one shown.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public static Tutorial instance;

    [Header("GameObjects")]
    public GameObject hand;
    public GameObject[] handPositions;
    public GameObject[] backgrounds;
    public GameObject message;

    [Header("UI Stuff")]
    public Text messageText;
    public string[] messages;

    void Awake()
    {
        instance = this;
    }

    public void doOffTutorial()
    {
        // Stopping the coroutines cancels a step still waiting out its delay, and cancelling the
        // tween stops the looping hand before it is hidden.
        StopAllCoroutines();
        LeanTween.cancel(hand);
        hand.SetActive(false);
        message.SetActive(false);
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].SetActive(false);
        }
    }

    public void runTapTutorial(int positionNumber, int messageNumber, int backgroundNumber, float waitTime)
    {
        doOffTutorial();
        StartCoroutine(showStep(positionNumber, positionNumber, messageNumber, backgroundNumber, waitTime));
    }

    public void runDragTutorial(int fromPositionNumber, int toPositionNumber, int messageNumber, int backgroundNumber, float waitTime)
    {
        doOffTutorial();
        StartCoroutine(showStep(fromPositionNumber, toPositionNumber, messageNumber, backgroundNumber, waitTime));
    }

    IEnumerator showStep(int fromPositionNumber, int toPositionNumber, int messageNumber, int backgroundNumber, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // The step's indexes must lie within backgrounds, messages and handPositions.
        backgrounds[backgroundNumber].SetActive(true);
        message.SetActive(true);
        messageText.text = messages[messageNumber];
        hand.SetActive(true);
        hand.transform.position = handPositions[fromPositionNumber].transform.position;
        // Equal from and to positions mean a tap, as runTapTutorial passes one position twice, so
        // the hand pulses in scale instead of moving.
        if (fromPositionNumber == toPositionNumber)
        {
            LeanTween.scale(hand, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong();
        }
        else
        {
            LeanTween.move(hand, handPositions[toPositionNumber].transform.position, 1f).setLoopPingPong();
        }
    }
}
