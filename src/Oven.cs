/*
 * Runs an oven slot that takes one pizza at a time, bakes it on a timer and then passes it on.
 * While the oven is free, a Pizza entering or leaving its trigger opens or closes the lid and sets
 * or clears isObjectTriggered. putPizzaInOven claims the oven, removes the pizza's children, moves
 * the pizza under the oven and starts startBaking. startBaking cross-fades two images and then
 * calls pizzaBaked, which frees the oven and hands the pizza to
 * GameManager.placePizzaOnPlaceHolder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oven : MonoBehaviour
{
    [Header("Variables")]
    public bool isFree;
    public bool isObjectTriggered;

    [Header("Sprites")]
    public Sprite[] ovenLids;
    public Sprite pizzaBakedImage;

    [Header("GameObject")]
    public GameObject pizzaInOven;
    public GameObject pizzaPosition;
    public GameObject ovenLid;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Both trigger handlers check isFree, so while a pizza bakes the lid keeps the sprite that
        // putPizzaInOven or pizzaBaked gave it.
        if(other.GetComponent<Pizza>()!=null && isFree)
        {
            SoundManager.instance.ovenDoorOpenSound(1.0f);
            ovenLid.GetComponent<Image>().sprite = ovenLids[0];
            isObjectTriggered = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<Pizza>() != null && isFree)
        {
            SoundManager.instance.ovenDoorCloseSound(1.0f);
            ovenLid.GetComponent<Image>().sprite = ovenLids[1];
            isObjectTriggered = false;
        }
    }

    public void putPizzaInOven(GameObject pizza)
    {
        isFree = false;
        isObjectTriggered = false;

        // Destroy takes effect at the end of the frame, so childCount and the child indexes stay
        // the same while this loop runs.
        for(int loopVariable = 0;loopVariable < pizza.transform.childCount;loopVariable++)
        {
            Destroy(pizza.transform.GetChild(loopVariable).gameObject);
        }

        pizzaInOven = pizza;
        pizzaInOven.GetComponent<Image>().sprite = pizzaBakedImage;
        pizzaInOven.GetComponent<Image>().SetNativeSize();
        pizzaInOven.transform.SetParent(this.transform);
        // Later siblings draw on top, so index 1 places the pizza over the oven's first child and
        // under any later children.
        pizzaInOven.transform.SetSiblingIndex(1);
        pizzaInOven.transform.localScale = Vector3.one;
        pizzaInOven.transform.position = pizzaPosition.transform.position;
        ovenLid.GetComponent<Image>().sprite = ovenLids[1];
        StartCoroutine(startBaking(GameConstants.timeOfCookingStoveItems));
    }

    public void pizzaBaked()
    {
        if(pizzaInOven!=null)
        {
            SoundManager.instance.itemCookSound(1.0f);
            ovenLid.GetComponent<Image>().sprite = ovenLids[0];
            isFree = true;
            GameManager.instance.placePizzaOnPlaceHolder(pizzaInOven);
        }
    }

    IEnumerator startBaking(float time)
    {
        float timeOfOven = time;

        SoundManager.instance.ovenSound(1.0f);

        while (true)
        {
            // Example with time 3: the first pass gives the pizza alpha 1 and pizzaPosition alpha
            // 0. With 1.5 left both are about 0.5. The loop ends after roughly 30 passes of 0.1 s.
            float ratioToDecrease = time / timeOfOven;
            float ratioToIncrease = 1.0f - ratioToDecrease;

            pizzaInOven.GetComponent<Image>().color = new Color(1, 1, 1, ratioToDecrease);
            pizzaPosition.GetComponent<Image>().color = new Color(1, 1, 1, ratioToIncrease);

            time -= 0.1f;

            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }

        SoundManager.instance.soundAudioSource.Stop();

        pizzaInOven.GetComponent<Image>().sprite = pizzaBakedImage;
        pizzaInOven.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        pizzaPosition.GetComponent<Image>().color = new Color(1, 1, 1, 0);

        pizzaBaked();
    }
}
