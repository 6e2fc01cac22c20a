/*
 * Stove that fries a patty. assignFoodToStove seats the item and starts cookFood, which
 * cross-fades the stove image in and the raw item out. cookFood then swaps in the cooked sprite
 * and calls itemHasBeenCooked. That call makes the item movable and starts burnFood, which after
 * the burn delay shows the burnt sprite, turns the particles black and hides the flame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PattyStove : Stove
{
    public override void assignFoodToStove(GameObject food)
    {
        isFree = false;
        isMoveAble = false;

        SoundManager.instance.fryingSound(1.0f);

        food.transform.SetParent(this.transform);
        food.transform.localScale = Vector3.one;
        itemForCooking = food;
        itemForCooking.transform.SetSiblingIndex(1);
        itemForCooking.transform.position = itemPlacePosition[0].transform.position;

       
        cookCoroutine = StartCoroutine(cookFood(GameConstants.timeOfCookingStoveItems));
        flame.SetActive(true);
        var settings = particles.GetComponent<ParticleSystem>().main;
        settings.startColor = new ParticleSystem.MinMaxGradient(new Color(1, 1, 1, 1));
        particles.SetActive(true);
       LeanTween.alpha(flame.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong();
     
    }
    public void itemHasBeenCooked()
    {
        isMoveAble = true;
        itemForCooking.GetComponent<CookingItems>().isCooked = true;

        SoundManager.instance.itemCookSound(1.0f);

        // Unlike the sauce stove, this burn timer starts on every level.
        burnCoroutine = StartCoroutine(burnFood(GameConstants.timeOfBurntStoveItems));
    }

    IEnumerator cookFood(float time)
    {
        float timerOfStove = time;

        while (true)
        {
            // Example with time 3: the first pass gives the item alpha 1 and the stove alpha 0,
            // and at 1.5 left both are 0.5. After the loop the stove is set to alpha 0 and the
            // item to alpha 1.
            float opacityRationToDescrease = time / timerOfStove;
            float opacityRatioToIncrease = 1.0f - opacityRationToDescrease;

            transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, opacityRatioToIncrease);
            itemForCooking.GetComponent<Image>().color = new Color(1f, 1f, 1f, opacityRationToDescrease);

            time -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }
        SoundManager.instance.soundAudioSource.Stop();

        itemForCooking.GetComponent<Image>().sprite = itemForCooking.GetComponent<CookingItems>().cookedImage;
        itemForCooking.GetComponent<Image>().SetNativeSize();

        transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        itemForCooking.GetComponent<Image>().color = new Color(1, 1, 1, 1);

      
        GetComponent<Animation>().Play();

        itemHasBeenCooked();
    }

    IEnumerator burnFood(float time)
    {
        // isItemBurnt stays false for the whole wait and is set true only once the delay has
        // passed.
        isItemBurnt = false;
        yield return new WaitForSeconds(time);
        isItemBurnt = true;

        SoundManager.instance.itemBurntSound(1.0f);

        var settings = particles.GetComponent<ParticleSystem>().main;
        settings.startColor = new ParticleSystem.MinMaxGradient(new Color(0, 0, 0, 1));
        itemForCooking.GetComponent<Image>().sprite = itemForCooking.GetComponent<CookingItems>().burntImage;
        itemForCooking.GetComponent<Image>().SetNativeSize();
        itemForCooking.GetComponent<CookingItems>().isCooked = false;
        itemForCooking.GetComponent<CookingItems>().isBurnt = true;
        GetComponent<Animation>().Stop();
        flame.SetActive(false);
      
    }
}
