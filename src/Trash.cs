using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trash bin. Dropping an object while it overlaps the trigger clears that object. Otherwise the
/// drop only sets a trigger counter.
/// </summary>
public class Trash : MonoBehaviour
{
    [Header("Other Varibales")]
    public bool isObjectTriggered;

    [Header("Sprites")]
    public Sprite[] trashImages;

    [Header("GameObject")]
    public GameObject text;
    public GameObject[] textPositions;

    /// <summary>
    /// Any 2D trigger overlap counts, whatever object entered.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        //change images 
        transform.GetComponent<Image>().sprite = trashImages[0];

        isObjectTriggered = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        //change images 
        transform.GetComponent<Image>().sprite = trashImages[1];

        isObjectTriggered = false;
    }

    /// <summary>
    /// Only the first matching component type is handled, checked in the order Stove, Plate,
    /// JuiceAndCoffee, PizzaPlaceHolders. A reserved stove is destroyed and its shelf freed.
    /// Otherwise the stove is kept and its child at index 1 is destroyed; assignFoodToStove puts
    /// the cooking item there.
    /// </summary>
    public void trashObjectIfTrashTriggerd(GameObject objectToDestroy)
    {
        //check for stove
        if(objectToDestroy.GetComponent<Stove> () != null)
        {
            //if trsah triggred,destroy roiginal object
            if (isObjectTriggered == true)
            {
                //check if item was reserved so place it on given shelf
                if (objectToDestroy.GetComponent<Stove>().isReserved)
                {
                    //item was reserved so the reserved shelf is freed
                    GameManager.instance.freeWaitingShelf(objectToDestroy.GetComponent<Stove>().reservedPlaceNumber);

                    //destroy object
                    Destroy(objectToDestroy);
                }
                else
                {
                    //this will keep the stove alive and just close panel
                    //make it invisible
                    objectToDestroy.GetComponent<Image>().enabled = false;
                    //update variable
                    objectToDestroy.GetComponent<Stove>().isFree = true;
                    //this place is to turn off flame and sparks
                    objectToDestroy.GetComponent<Stove>().particles.SetActive(false);

                    //stop burn coroutine if its main coroutine is also running
                    //the sauces of levels 1 and 2 never start one
                    if (!objectToDestroy.GetComponent<Stove>().isItemBurnt && !(GameManager.instance.levelNumber == 1 && objectToDestroy.GetComponent<RiceSauceStove>() != null) && !(GameManager.instance.levelNumber == 2 && objectToDestroy.GetComponent<PastaSauceStove>() != null))
                    {
                        // Stopped on the same Stove component that started the coroutine.
                        objectToDestroy.GetComponent<Stove>().StopCoroutine(objectToDestroy.GetComponent<Stove>().burnCoroutine);
                    }

                    //destroy item for cooking
                    Destroy(objectToDestroy.transform.GetChild(1).gameObject);
                }

                //start couroutine for waiting sound and changing image of trash
                StartCoroutine(changeLidCover());

                //this will reset triggered stove
                GameManager.instance.stoveTriggerCounter = 1;
            }
            else
            {
                // A stove that missed the trash sets 2. A successful stove drop sets 1, while the
                // other kinds use 0 and 1.
                GameManager.instance.stoveTriggerCounter = 2;
            }
        }
        //check for plate
        else if(objectToDestroy.GetComponent<Plate>() != null)
        {
            if (isObjectTriggered == true)
            {

                objectToDestroy.GetComponent<Image>().enabled = false;
                objectToDestroy.GetComponent<Plate>().isFree = true;
                objectToDestroy.GetComponent<Plate>().isObjectTriggered = false;


                // Starts at 1, so child 0 is always kept. Any child named PlaceHolders is kept
                // too.
                for (int i = 1; i < objectToDestroy.transform.childCount; i++)
                {
                    //not destroying placeholders
                    if(objectToDestroy.transform.GetChild(i).name != "PlaceHolders")
                    {
                        // Destroy takes effect at the end of the frame, so childCount and indices
                        // stay stable during this loop.
                        Destroy(objectToDestroy.transform.GetChild(i).gameObject);
                    }
                }



                //reset is item placed
                for (int i = 0; i < objectToDestroy.GetComponent<Plate>().isItemPlaced.Length; i++)
                {
                    // Clears every slot, so the next item on the plate starts naming from an empty
                    // set.
                    objectToDestroy.GetComponent<Plate>().isItemPlaced[i] = false;
                }


                //start couroutine for waiting sound and changing image of trash
                StartCoroutine(changeLidCover());

                //this will reset triggered plate
                GameManager.instance.plateTriggerCounter = 0;
            }
            else
            {
                GameManager.instance.plateTriggerCounter = 1;
            }
        }
        //check for juice & coffee
        else if(objectToDestroy.GetComponent<JuiceAndCoffee>() != null)
        {
            //if trsah triggred,destroy roiginal object
            if (isObjectTriggered == true)
            {
                //hide obj to drag
                objectToDestroy.GetComponent<JuiceAndCoffee>().objectToDrag.SetActive(false);

                //start couroutine for waiting sound and changing image of trash
                StartCoroutine(changeLidCover());

                //this will reset triggered juice & coffee
                GameManager.instance.juiceCoffeeTriggerCounter = 0;
            }
            else
            {
                GameManager.instance.juiceCoffeeTriggerCounter = 1;
            }
        }
        //check for pizza placeholder
        else if (objectToDestroy.GetComponent<PizzaPlaceHolders>() != null)
        {
            //if trsah triggred,destroy roiginal object
            if (isObjectTriggered == true)
            {
                //make the placehodder free
                objectToDestroy.GetComponent<PizzaPlaceHolders>().isFree = true;

                //update kitchup variable
                objectToDestroy.GetComponent<PizzaPlaceHolders>().isKitchupPlaced = false;

                objectToDestroy.GetComponent<PizzaPlaceHolders>().isObjectTriggered = false; //this is important


                //hide all children of placeholodler
                for (int i = 0; i < objectToDestroy.transform.childCount; i++)
                {
                    Debug.Log(objectToDestroy.transform.GetChild(i).name);
                    // Hidden rather than destroyed so the placeholder can be reused.
                    objectToDestroy.transform.GetChild(i).gameObject.SetActive(false);
                }

                //make it transparent
                objectToDestroy.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

                //start couroutine for waiting sound and changing image of trash
                StartCoroutine(changeLidCover());

                //this will reset triggered pizza placeholder
                GameManager.instance.placeHolderForPizzaFree();
                GameManager.instance.pizzaPlaceHolderTriggerCounter = 0;
            }
            else
            {
                GameManager.instance.pizzaPlaceHolderTriggerCounter = 1;
            }
        }

        // Reset after every drop, hit or miss.
        isObjectTriggered = false;

    }

   IEnumerator changeLidCover()
    {
        //sound
        SoundManager.instance.trashSound();

        // Coins are subtracted 0.2 s after the trash sound, 10 per item trashed.
        yield return new WaitForSeconds(.2f);

        //update coins for trashing
        GameManager.instance.subtractCoins(10);

        transform.GetComponent<Image>().sprite = trashImages[1];

        //text
        text.SetActive(true);

        LeanTween.move(text, textPositions[0].transform.position, 1f).setOnComplete(() => 
        {
            text.SetActive(false);
            // The text floats to position 0 over 1 s, then jumps back to position 1 for the next
            // use.
            text.transform.position = textPositions[1].transform.position;
        });
    }
}
