/*
 * Runs one customer seat from arrival to departure. sendCustomer tweens the body (child 0) in; the
 * order box (child 1) then fills open, shows dots while thinking, lists the JSON items in its slot
 * children and starts a patience countdown. Each itemRecieved hides one matching slot. When none
 * stay visible, or the countdown reaches zero, disAppearCustomer closes the box and
 * sendCustomerBack pays coins and walks the body out. isTimesUp and waitCoroutineOfCustomer are
 * shared between the countdown and the exit path, which stops the countdown only while it still
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Customer : MonoBehaviour
{

    [Header("Managers")]
    public CustomerManager customerManager;

    [Header("GameObjects")]
    public GameObject[] customersPositions;
    public GameObject coins;

    private JsonData customerData;
    public List<string> itemNames = new List<string>();

    [Header("UI Stuff")]
    public Sprite[] bodies;
    public Sprite[] eat;
    public Sprite[] expresrrions;
    public Sprite[] emogies;

    [Header("Variables")]
    public int customerNumber;
    public float timeToEnter;
    public float timeToLeave;
    /// <summary>
    /// Random index into bodies; 0 and 2 get the male voice sounds, all others the female ones.
    /// </summary>
    public int customerAppearanceNumber;
    /// <summary>
    /// Mirrors the emoji index shown: 0 at entry, 1 below half the patience, 2 below a quarter.
    /// </summary>
    public int expressionState;
    public float customerTime;
    public bool isTimesUp;
    /// <summary>
    /// Set when any 2D collider enters the trigger and cleared when any leaves.
    /// </summary>
    public bool isObjectTriggered;
    /// <summary>
    /// Set once a delivered item matched a slot; it decides payment and whether this seat asks for
    /// the next customer itself.
    /// </summary>
    public bool isEatenSomeFood;

    [Header("Coroutines")]
    public Coroutine waitCoroutineOfCustomer;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        isObjectTriggered = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isObjectTriggered = false;
    }



    public void sendCustomer(JsonData data)
    {
        expressionState = 0;
        customerData = data;
        isEatenSomeFood = false;

        transform.GetChild(0).gameObject.SetActive(true);
        customerAppearanceNumber = UnityEngine.Random.Range(0, bodies.Length);
        SoundManager.instance.customerEnterSound(1);
        transform.GetChild(0).GetComponent<Image>().sprite = bodies[customerAppearanceNumber];
        transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<Image>().sprite = emogies[0];
        transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1;
        // LitJson needs CustomerTime stored as an int for this cast; runCustomerTime counts it
        // down in seconds.
        customerTime = (int)customerData["CustomerTime"];
        LeanTween.move(transform.GetChild(0).gameObject, customersPositions[1].transform.position, timeToEnter)
        .setOnComplete(() =>
        {
            transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine(runOrderBoxOpenAnimation(GameConstants.orderBoxAnimationTime));
        });
    }

    public void showOrderItems()
    {
        SoundManager.instance.itemPlacedSound(1);
        transform.GetChild(1).GetChild(2).gameObject.SetActive(true);

        // Names are appended; itemNames is emptied only in disAppearCustomer.
        for (int i = 0; i < customerData["Items"].Count; i++)
        {
            itemNames.Add((string)customerData["Items"][i]);
        }

        for (int i = 0; i < itemNames.Count; i++)
        {
            // Slot i shows the sprite loaded from Resources by the item name, so the slot group
            // needs at least as many children as items.
            transform.GetChild(1).GetChild(2).GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>(itemNames[i]);
            transform.GetChild(1).GetChild(2).GetChild(i).gameObject.SetActive(true);
            // Setting name renames the slot's GameObject, which itemRecieved matches deliveries
            // against.
            transform.GetChild(1).GetChild(2).GetChild(i).GetComponent<OrderItem>().name = itemNames[i];
        }


        // The handle is kept so sendCustomerBack and sendAllCustomersBackTimesUp can stop the
        // countdown.
        waitCoroutineOfCustomer = StartCoroutine(runCustomerTime(customerTime));
        customerManager.runStartingTutorial();
    }

    public void disAppearCustomer()
    {

        for (int i = 0; i < transform.GetChild(1).GetChild(2).childCount; i++)
        {
            transform.GetChild(1).GetChild(2).GetChild(i).gameObject.SetActive(false);
        }

        transform.GetChild(1).GetChild(0).gameObject.SetActive(false);

        // Clearing here keeps the next order from adding to this one's names.
        itemNames.Clear();
        LeanTween.scale(transform.GetChild(1).gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.05f)
        .setOnComplete(() =>
        {
            LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one, 0.05f)
            .setOnComplete(() =>
            {
                StartCoroutine(runOrderBoxCloseAnimation(GameConstants.orderBoxAnimationTime));
            });
        });
    }

    public void itemRecieved(string itemName)
    {
        SoundManager.instance.itemThrowSound(1);
        for (int i = 0; i < transform.GetChild(1).GetChild(2).childCount; i++)
        {
            // Only the first visible slot with that name is hidden, so duplicate items need one
            // delivery each.
            if (transform.GetChild(1).GetChild(2).GetChild(i).gameObject.activeSelf && transform.GetChild(1).GetChild(2).GetChild(i).GetComponent<OrderItem>().name.Equals(itemName))
            {
                transform.GetChild(1).GetChild(2).GetChild(i).gameObject.SetActive(false);
                isEatenSomeFood = true;
                break;
            }
        }

        checkIfAllItemRecieved();

        // The happy sound plays even when no slot matched the item.
        if (customerAppearanceNumber == 0 || customerAppearanceNumber == 2)
        {
            SoundManager.instance.maleHappySound(0.5f);
        }
        else
        {
            SoundManager.instance.femaleHappySound(0.5f);
        }
    }

    public void checkIfAllItemRecieved()
    {
        bool isAllItemsRecieved = true;
        for (int i = 0; i < transform.GetChild(1).GetChild(2).childCount; i++)
        {
            if (transform.GetChild(1).GetChild(2).GetChild(i).gameObject.activeSelf)
            {
                isAllItemsRecieved = false;
                break;
            }
        }

        // runTutorial is called on every delivery, whether the order is complete or not.
        customerManager.runTutorial();

        if (isAllItemsRecieved)
        {
            // A full order leaves after one second.
            StartCoroutine(customerHasEatenAll(1));
        }
    }

    public void sendCustomerBack()
    {
        if (isTimesUp)
        {
            if (customerAppearanceNumber == 0 || customerAppearanceNumber == 2)
            {
                SoundManager.instance.maleAngrySound(0.5f);
            }
            else
            {
                SoundManager.instance.femaleAngrySound(0.5f);
            }
        }

        // Coins are paid only if at least one item arrived and the level itself has not timed out;
        // a timed-out customer is flagged so CoinsAnimation gives no tip.
        if (isEatenSomeFood && !GameManager.instance.isTimeOut)
        {
            // Reward is 4, 5 or 6 coins, as the int Range excludes its top.
            int rewardOfCustomer = UnityEngine.Random.Range(4, 7);
            coins.GetComponent<CoinsAnimation>().customerReward = rewardOfCustomer;
            if (isTimesUp)
            {
                coins.GetComponent<CoinsAnimation>().isTimeOutCustomer = true;
            }
            else
            {
                coins.GetComponent<CoinsAnimation>().isTimeOutCustomer = false;
            }
            coins.GetComponent<CoinsAnimation>().giveCoins();
        }

        // When time ran out the countdown has already ended or been stopped, so only a
        // still-running one is stopped here.
        if (!isTimesUp)
        {
            StopCoroutine(waitCoroutineOfCustomer);
        }
        SoundManager.instance.customerLeaveSound(1);
        LeanTween.move(transform.GetChild(0).gameObject, customersPositions[2].transform.position, timeToLeave)
        .setOnComplete(() =>
        {
            transform.GetChild(0).gameObject.SetActive(false);

            // After hiding, the body is put back at the start position for the next sendCustomer.
            LeanTween.move(transform.GetChild(0).gameObject, customersPositions[0].transform.position, 0.1f)
            .setOnComplete(() =>
            {

                // Only a customer who ate nothing waits here for the next one; otherwise the next
                // is requested through CoinsAnimation when given coins are collected.
                if (!isEatenSomeFood)
                {
                    StartCoroutine(waitForSomeTimeForEnterOtherCustomer());
                }

            });
        });
    }


    public void sendAllCustomersBackTimesUp()
    {

        // Only a seat whose body is showing is sent away.
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            if (!isTimesUp)
            {
                StopCoroutine(waitCoroutineOfCustomer);
                isTimesUp = true;
            }

            // A zero wait, so the box closes at once without the one-second delay.
            StartCoroutine(customerHasEatenAll(0));
        }
    }



    //<<<<<<<<<<---------------------------------------coroutines-->>>>>>>>>>>>>>>
    IEnumerator customerHasEatenAll(int time)
    {
        yield return new WaitForSeconds(time);
        disAppearCustomer();
    }

    IEnumerator runOrderBoxOpenAnimation(float animTime)
    {
        float time = animTime;
        float boxAnimRatio = 0;

        while (true)
        {
            // animTime drops before the ratio is taken, so with 0.5 s the fill goes roughly 0.2,
            // 0.4, 0.6, 0.8, 1.0, about 0.1 s apart.
            animTime -= 0.1f;
            boxAnimRatio = animTime / time;
            float increaseRatio = 1 - boxAnimRatio;

            transform.GetChild(1).GetComponent<Image>().fillAmount = increaseRatio;
            if (animTime <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        // The patience panel appears only once the box is fully open.
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);

        LeanTween.scale(transform.GetChild(1).gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.05f)
        .setOnComplete(() =>
        {
            LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one, 0.05f)
            .setOnComplete(() =>
            {
                // A short bounce to 1.2 and back, then the thinking dots start.
                StartCoroutine(startThinking(GameConstants.thinkingTimeOfCustomer));
            });
        });


    }

    IEnumerator startThinking(float time)
    {
        transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        transform.GetChild(1).GetChild(1).GetComponent<Text>().text = string.Empty;
        while (true)
        {
            transform.GetChild(1).GetChild(1).GetComponent<Text>().text = ".";
            yield return new WaitForSeconds(0.1f);
            transform.GetChild(1).GetChild(1).GetComponent<Text>().text = "..";
            yield return new WaitForSeconds(0.1f);
            transform.GetChild(1).GetChild(1).GetComponent<Text>().text = "...";
            yield return new WaitForSeconds(0.1f);
            transform.GetChild(1).GetChild(1).GetComponent<Text>().text = "....";

            yield return new WaitForSeconds(0.1f);
            transform.GetChild(1).GetChild(1).GetComponent<Text>().text = string.Empty;
            // Each cycle of four 0.1 s frames takes 0.4 s off, so 2 s of thinking runs five
            // cycles.
            time -= 0.4f;
            if (time <= 0)
            {
                break;
            }
        }

        // The order is shown only after thinking ends.
        showOrderItems();
        transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
    }




    IEnumerator runCustomerTime(float cTime)
    {

        float time = cTime;
        float halfTime = cTime / 2;
        float quarterTime = halfTime / 2;
        float patienceBarRatio = 0;
        isTimesUp = false;
        int voiceCounter = 0;

        while (true)
        {
            // One second per step, decremented before the first wait, so the bar starts just below
            // full.
            cTime--;
            voiceCounter += 1;
            patienceBarRatio = cTime / time;
            transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = patienceBarRatio;

            // Every 15 seconds a waiting sound plays, skipped if the sound source is busy.
            if (voiceCounter == 15)
            {
                if (SoundManager.instance.soundAudioSource.isPlaying == false)
                {
                    if (customerAppearanceNumber == 0 || customerAppearanceNumber == 2)
                    {
                        SoundManager.instance.maleWaitingSound(0.5f);
                    }
                    else
                    {
                        SoundManager.instance.femaleWaitingSound(0.5f);
                    }
                }
                voiceCounter = 0;
            }
            // With 20 s, half is 10 and quarter is 5: 9 down to 6 shows emoji 1, 4 down to 0 shows
            // emoji 2, and at exactly 5 the earlier emoji stays.
            if (cTime < halfTime && cTime > quarterTime)
            {
                expressionState = 1;
                transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<Image>().sprite = emogies[1];
            }
            else if (cTime < quarterTime)
            {
                expressionState = 2;
                transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<Image>().sprite = emogies[2];
            }

            if (cTime <= 0)
            {
                // Reaching zero marks the timeout, which sendCustomerBack uses for the angry sound
                // and tip-less pay.
                isTimesUp = true;
                break;
            }

            yield return new WaitForSeconds(1f);
        }

        disAppearCustomer();

    }

    IEnumerator runOrderBoxCloseAnimation(float animTime)
    {
        float time = animTime;
        float boxAnimRatio = 0;

        while (true)
        {
            animTime -= 0.1f;
            boxAnimRatio = animTime / time;
            // Fill runs back from near 1 to 0 as animTime counts down.
            transform.GetChild(1).GetComponent<Image>().fillAmount = boxAnimRatio;
            if (animTime <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        transform.GetChild(1).gameObject.SetActive(false);
        // The customer walks out only after the box has closed.
        sendCustomerBack();
    }

    IEnumerator waitForSomeTimeForEnterOtherCustomer()
    {
        // Waits 2, 3 or 4 whole seconds.
        int randomTime = UnityEngine.Random.Range(2, 5);
        yield return new WaitForSeconds(randomTime);

        // Only a timed-out customer asks for the next one, and only while the level still has
        // time.
        if (isTimesUp && !customerManager.isTimesUpOfLevel())
        {
            customerManager.timesUpSendNextCustomer(customerNumber);
        }
    }

    IEnumerator eatingFood()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
