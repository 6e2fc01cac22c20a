/*
 * Moves finished dishes from stoves onto waiting shelves and tracks which shelves are free.
 * assignItemToWaitingShelfIfTriggerd puts a cooked dish on the first triggered free shelf and
 * reports the outcome through GameManager.stoveTriggerCounter as 2 or 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingShelfManager : MonoBehaviour
{

    public WaitingShelf[] waitingShelf;


    public void assignItemToWaitingShelfIfTriggerd(GameObject item)
    {
        for (int i = 0; i < waitingShelf.Length; i++)
        {
            if (waitingShelf[i].isObjectTriggered == true && waitingShelf[i].isFree == true && item.transform.GetChild(1).GetComponent<CookingItems>().isCooked == true)
            {
                // A dish still on its stove is cloned onto the shelf and the stove emptied; a
                // reserved item is moved itself and its old shelf freed.
                if (item.GetComponent<Stove>().isReserved == false)
                {
                    GameObject clone = Instantiate(item, item.transform.position, Quaternion.identity);
                    // The clone takes its sprite's native size, and sauce stove clones get their
                    // own pivot.
                    clone.GetComponent<Image>().SetNativeSize();


                    if (clone.GetComponent<PastaSauceStove>() != null)
                    {
                        clone.GetComponent<RectTransform>().pivot = new Vector2(0.35f, 0.5f);
                    }
                    else if (clone.GetComponent<RiceSauceStove>() != null)
                    {
                        clone.GetComponent<RectTransform>().pivot = new Vector2(0.46f, 0.31f);
                    }

                    waitingShelf[i].assignDishToWaitingShelf(clone);

                    item.GetComponent<Image>().enabled = false;
                    item.GetComponent<Stove>().isFree = true;
                    item.GetComponent<Stove>().particles.SetActive(false);
                    // Child 1 holds the CookingItems; destroying it clears the stove's food.
                    Destroy(item.transform.GetChild(1).gameObject);
                    // The burn coroutine is stopped only while the item is not burnt, and never for
                    // the sauces of levels 1 and 2, which start none.
                    if (!item.GetComponent<Stove>().isItemBurnt && !(GameManager.instance.levelNumber == 1 && item.GetComponent<RiceSauceStove>() != null) && !(GameManager.instance.levelNumber == 2 && item.GetComponent<PastaSauceStove>() != null))
                    {
                        item.GetComponent<Stove>().StopCoroutine(item.GetComponent<Stove>().burnCoroutine);
                    }
                }
                else
                {
                    waitingShelf[item.GetComponent<Stove>().reservedPlaceNumber].isFree = true;
                    waitingShelf[i].assignDishToWaitingShelf(item);
                }


                // 2 reports that a shelf took the dish; 3 below means no shelf was triggered and
                // free for a cooked item.
                GameManager.instance.stoveTriggerCounter = 2;
                return;
            }
        }

        GameManager.instance.stoveTriggerCounter = 3;
    }

    public void freeWaitingShelf(int number)
    {
        for (int i = 0; i < waitingShelf.Length; i++)
        {
            // Matches placeNumber, not array index; only the first match is freed.
            if (waitingShelf[i].placeNumber == number)
            {
                waitingShelf[i].isFree = true;
                break;
            }
        }
    }

    public void doOccupyPlaces()
    {
        for (int i = 0; i < waitingShelf.Length; i++)
        {
            // Marks every shelf taken so no dish can be placed.
            waitingShelf[i].isFree = false;
        }
    }

}
