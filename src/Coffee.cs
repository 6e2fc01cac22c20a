/*
 * Fills a coffee cup as a timed animation and then lets the player drag it. startFillingDrinks
 * shows the cup at 0.6 fill and starts the startFilling coroutine. That coroutine cycles random
 * pour sprites and raises the fill. placeItemOnOriginalPosition tweens the cup home and refills it
 * when it is inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Coffee : JuiceAndCoffee
{

    public override void startFillingDrinks()
    {
        // Dragging stays off until the coroutine ends and sets isMoveAble back.
        isMoveAble = false;
        fillingOfDrink.fillAmount = 0.6f;
        pouring.enabled = true;
        objectToDrag.SetActive(true);
        StartCoroutine(startFilling(GameConstants.timeOffillingDrinks));
    }

    IEnumerator startFilling(float time)
    {

        float timeOfFilling = time;
        float ratioToDecrease = 0;
        int randomNumber = 0;
        SoundManager.instance.pouringSound(1);

        while (true)
        {
            ratioToDecrease = time / timeOfFilling;
            float differenceFromOne = 1 - ratioToDecrease;
            // Fill holds at 0.6 until 60% of the time has gone: with 2 s, time 0.8 gives 1 - 0.8/2
            // = 0.6, and later steps raise it.
            if (differenceFromOne >= 0.6f)
            {
                fillingOfDrink.fillAmount = differenceFromOne;
            }

            randomNumber = UnityEngine.Random.Range(0, pouringImages.Length);

            pouring.sprite = pouringImages[randomNumber];

            time = time - 0.1f;
            yield return new WaitForSeconds(0.1f);

            if (time <= 0)
            {
                break;
            }
        }


        name = "C";
        objectToDrag.GetComponent<Image>().raycastTarget = false;
        isMoveAble = true;
        pouring.enabled = false;
    }

    public override void placeItemOnOriginalPosition()
    {
        LeanTween.move(objectToDrag, basePosition.transform.position, 0.3f)
        .setOnComplete(() =>
        {

            objectToDrag.transform.SetParent(oldParent.transform);
            objectToDrag.transform.SetSiblingIndex(0);
            objectToDrag.transform.localScale = Vector3.one;


            // Only an inactive cup starts a new fill; an active one is just put back.
            if (!objectToDrag.activeSelf)
            {
                startFillingDrinks();
            }


        });
    }
}
