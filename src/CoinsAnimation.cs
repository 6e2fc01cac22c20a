/*
 * Shows a customer's payment and collects it on a click. giveCoins picks the tip and plays the
 * coin pop. The first click then runs animateCoins, which records level progress in PlayerPrefs
 * and hides the coins behind particles. After waitTime it tells CoinsAnimationManager to send the
 * next customer and adds reward plus tip. isClicked ties the two together so each giveCoins pays
 * out once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CoinsAnimation : MonoBehaviour, IPointerClickHandler
{

    [Header("Managers")]
    public CoinsAnimationManager coinsAnimationManager;

    [Header("GameObjects")]
    public GameObject coins;
    public GameObject tip;

    [Header("Animations")]
    public Animation coinAnimation;
    public Animation coinsAnimation;

    [Header("Other Variables")]
    public int customerReward;
    public int customerNumber;
    public float waitTime;
    public int tipOfCustomer;
    public bool isTimeOutCustomer;
    public bool isClicked;

    [Header("Particles")]
    public ParticleSystem coinsParticles;

    // Start is called before the first frame update
    void Start()
    {

    }



    public void giveCoins()
    {
        SoundManager.instance.coinsThroughSound(1);
        if (isTimeOutCustomer)
        {
            tipOfCustomer = 0;
            coins.SetActive(true);
            tip.SetActive(false);
        }
        else
        {
            // The int overload of Range excludes its top, so the tip is 2 or 3; a timed-out
            // customer tips 0.
            tipOfCustomer = UnityEngine.Random.Range(2, 4);
            coins.SetActive(true);
            tip.SetActive(true);
        }

        gameObject.SetActive(true);
        coinAnimation.Play();
        isClicked = false;

    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // Later clicks are ignored until giveCoins clears the flag again.
        if (isClicked == false)
        {
            isClicked = true;
            animateCoins();
        }
    }

    public void animateCoins()
    {

        if (GameManager.instance.levelNumber == 1)
        {
            PlayerPrefs.SetInt("isBG4Level1Active",1);
        }
        else if (GameManager.instance.levelNumber == 2)
        {
            PlayerPrefs.SetInt("isBG4Level2Active",1);
        }


        // Each level's tutorial is switched off only while its flag is still 0, so this happens
        // once.
        if (GameManager.instance.levelNumber == 1 && PlayerPrefs.GetInt("isTutorial2OffLevel1",0) == 0)
        {
            PlayerPrefs.SetInt("isTutorial2OffLevel1",1);
            Tutorial.instance.doOffTutorial();
        }
        else if (GameManager.instance.levelNumber == 2 && PlayerPrefs.GetInt("isTutorial2OffLevel2",0) == 0)
        {
            PlayerPrefs.SetInt("isTutorial2OffLevel2",1);
            Tutorial.instance.doOffTutorial();
        }

        StartCoroutine(runSoundOfCoins());
        
        coins.SetActive(false);
        tip.SetActive(false);

        coinsParticles.gameObject.SetActive(true);

        coinsAnimationManager.updateUI();

        // The scale tween acts as a waitTime delay before the payout runs.
        LeanTween.scale(gameObject, Vector3.one, waitTime)
        .setOnComplete(() =>
        {
            coinsAnimationManager.customerServedSendNextIfAvailable(customerNumber);
            gameObject.SetActive(false);
            coinsParticles.gameObject.SetActive(false);
            // Coins and tip are shown again so the object is ready for its next giveCoins.
            coins.SetActive(true);
            tip.SetActive(true);
            coinsAnimation.Play();
            coinsAnimationManager.addCoins(customerReward,tipOfCustomer);
        });

    }

    IEnumerator runSoundOfCoins()
    {
        // Ten 0.1 s steps down from 1 play the coin sound about ten times.
        float counter = 1;
        while (true)
        {
            counter -= 0.1f;
            SoundManager.instance.coinsAddSound(1);
            yield return new WaitForSeconds(0.1f);

            if (counter <= 0)
            {
                break;
            }
        }
    }
}
