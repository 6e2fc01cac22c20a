using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rice sauce stove. It cooks the raw sauce under a lid, then burns it after a further delay unless
/// it is served first. The burn delay is skipped on level 1.
/// </summary>
public class RiceSauceStove : Stove
{
    [Header("GameObjects")]
    public GameObject lid;

    //OBJECT FOR RIGHT SAUCE RICE STOVE
    public override void assignFoodToStove(GameObject food)
    {
        

        PlayerPrefs.SetInt("isBG1Level1Active", 1);

        //stove is no longer free
        isFree = false;

        //object is not moveAble till cooking
        isMoveAble = false;

        //set as child of stove
        food.transform.SetParent(this.transform);
        // SetParent keeps world scale by default, so local scale is reset to match the stove.
        food.transform.localScale = Vector3.one;
        //set food for cooking
        itemForCooking = food;

        //boiling sound
        SoundManager.instance.boilingSound();

        //place item at its correct position
        itemForCooking.transform.position = itemPlacePosition[0].transform.position;

        //open lid
        lid.SetActive(true);
        lid.GetComponent<Animation>().Play();

        //set sibling index to 1
        itemForCooking.transform.SetSiblingIndex(1);

        //start cooking coroutine
        if(GameManager.instance.levelNumber != 1)
        {
            // Only here is the handle stored. Level 1 uses a fixed 2 s cook, and itemHasBeenCooked
            // starts no burn there.
            cookCoroutine = StartCoroutine(cookFood(GameConstants.timeOfCookingStoveItems));
        }
        else
        {
            StartCoroutine(cookFood(2f));
        }


        //turn on flame
        flame.SetActive(true);

        //particles color
        var main = particles.GetComponent<ParticleSystem>().main;

        // White particles while cooking. burnFood turns them black.
        main.startColor = new ParticleSystem.MinMaxGradient(new Color(1f, 1f, 1f, 1f));

        // The flame fades to full alpha over 1 s and back, looping until the tween is cancelled.
        LeanTween.alpha(flame.GetComponent<RectTransform>(), 1, 1).setLoopPingPong();

    }


    //item cook functionality
    public void itemHasBeenCooked()
    {
        //food is cooked and and can be moved
        isMoveAble = true;
        itemForCooking.GetComponent<CookingItems>().isCooked = true;

        //start tutorial for shpping it on plate
        stoveManager.runTutorial();
        SoundManager.instance.itemCookSound();


        //start burn coroutine
        if(GameManager.instance.levelNumber != 1)
        {
            // The handle lets plates and the trash stop burning from outside when the sauce is
            // served or discarded.
            burnCoroutine = StartCoroutine(burnFood(GameConstants.timeOfBurntStoveItems));
        }

    }

    //cook coroutine
    IEnumerator cookFood(float time)
    {
        while (true)
        {
            // Counts down in 0.1 s ticks. For example, 2 s gives about 20 ticks; float drift can
            // add one more.
            time -= 0.1f;
            yield return new WaitForSeconds(.1f);

            if (time <= 0)
            {
                break;
            }
        }

        //stop boiling sound
        SoundManager.instance.soundAudioSource.Stop();

        itemForCooking.GetComponent<Image>().sprite = itemForCooking.GetComponent<CookingItems>().cookedImage;
        itemForCooking.GetComponent<Image>().SetNativeSize();

        // Closes the lid and plays the stove's own animation as a ready signal.
        // Stove.OnPointerDown stops it when picked up.
        lid.SetActive(false);
        lid.GetComponent<Animation>().Stop();
        transform.GetComponent<Animation>().Play();


        particles.SetActive(true);
        itemHasBeenCooked();
    }

    //burn coroutine
    IEnumerator burnFood(float time)
    {
        // While this wait runs isItemBurnt is false. Plates and the trash read it to know whether
        // burnCoroutine still needs stopping.
        isItemBurnt = false;
        yield return new WaitForSeconds(time);
        isItemBurnt = true;
        SoundManager.instance.itemBurntSound();
        //particles turn to smoke
        var settings = particles.GetComponent<ParticleSystem>().main;

        settings.startColor = new ParticleSystem.MinMaxGradient(new Color(0f, 0f, 0f, 1f));

        itemForCooking.GetComponent<Image>().sprite = itemForCooking.GetComponent<CookingItems>().burntImage;
        itemForCooking.GetComponent<Image>().SetNativeSize();

        //update variables
        itemForCooking.GetComponent<CookingItems>().isCooked = false;
        // Cooked and burnt are kept mutually exclusive.
        itemForCooking.GetComponent<CookingItems>().isBurnt = true;

        transform.GetComponent<Animation>().Stop();
        flame.SetActive(false);
    }
}
