/*
 * Stove that cooks a sauce item, shows bubbles while it cooks, and lets it burn if it is left too
 * long. assignFoodToStove puts the item at sibling index 1, starts the flame and particles, and
 * launches cookFood. cookFood ends by calling itemHasBeenCooked, which starts burnFood on levels
 * other than 2. burnCoroutine holds the running burn timer so PastaPlate can stop it when the
 * sauce is plated.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PastaSauceStove : Stove
{
    [Header("Sprites")]
    public Sprite[] bubblesImages;
    public Sprite[] sauceImages;

    public override void assignFoodToStove(GameObject food)
    {
        PlayerPrefs.SetInt("isBG6Level2Active", 1);
        isFree = false;
        isMoveAble = false;

        var settings = particles.GetComponent<ParticleSystem>().main;
        settings.startColor = new ParticleSystem.MinMaxGradient(new Color(1, 1, 1, 1));
        particles.SetActive(true);

        food.transform.SetParent(this.transform);
        food.transform.localScale = Vector3.one;

        SoundManager.instance.boilingSound(1.0f);
      
        itemForCooking = food;
        itemForCooking.transform.SetSiblingIndex(1);
        itemForCooking.transform.position = itemPlacePosition[0].transform.position;
     

        if (GameManager.instance.levelNumber != 2)
        {
            cookCoroutine = StartCoroutine(cookFood(GameConstants.timeOfCookingStoveItems));
        }
        else
        {
            // On level 2 cooking takes 2 seconds, four 0.5 s steps, and the coroutine is not
            // stored in cookCoroutine.
            StartCoroutine(cookFood(2f));
        }
        flame.SetActive(true);
        LeanTween.alpha(flame.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong();
       
    }

    public void itemHasBeenCooked()
    {
        isMoveAble = true;
        stoveManager.runTutorial();
        itemForCooking.GetComponent<CookingItems>().isCooked = true;

        SoundManager.instance.itemCookSound(1.0f);

        // No burn timer runs on level 2, so burnCoroutine is not set there.
        if (GameManager.instance.levelNumber != 2)
        {
            burnCoroutine = StartCoroutine(burnFood(GameConstants.timeOfBurntStoveItems));
        }
       
    }

    IEnumerator cookFood(float time)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).GetComponent<Image>().sprite = sauceImages[0];
        itemForCooking.GetComponent<Image>().sprite = bubblesImages[0];

        while (true)
        {
            // Random.Range with int bounds excludes the upper bound, so each half-second step
            // shows pair 0 or pair 1 from sauceImages and bubblesImages together.
            int randomNumber = Random.Range(0, 2);
            transform.GetChild(0).GetComponent<Image>().sprite = sauceImages[randomNumber];
            itemForCooking.GetComponent<Image>().sprite = bubblesImages[randomNumber];

            time -= 0.5f;
            
            yield return new WaitForSeconds(0.5f);
            if (time <= 0)
            {
                break;
            }

        }

        SoundManager.instance.soundAudioSource.Stop();

        transform.GetChild(0).gameObject.SetActive(false);

        itemForCooking.GetComponent<Image>().sprite = itemForCooking.GetComponent<CookingItems>().cookedImage;
        itemForCooking.GetComponent<Image>().SetNativeSize();
  
        GetComponent<Animation>().Play();

        itemHasBeenCooked();
    }

    IEnumerator burnFood(float time)
    {
        // isItemBurnt is false for the whole wait and becomes true only after it; PastaPlate reads
        // it to decide whether burnCoroutine still needs stopping.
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
