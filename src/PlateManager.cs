/*
 * Routes food and toppings the player taps or drops onto the matching kind of plate. Base food
 * goes to the first free plate of its kind. Cooked stove contents go to the first occupied,
 * triggered plate whose slot 0 is still empty. Toppings are cloned onto such a plate in a fixed
 * slot for their kind. Every search scans its array from index 0, so earlier plates fill first.
 * When nothing fits, base food is destroyed, while stove and topping failures set a counter on
 * GameManager to 1; drops and shelf numbers pass straight to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlateManager : MonoBehaviour
{
    [Header("Scripts")]
    public PastaPlate[] pastaPlate;
    public SandwichPlate[] sandWichPlate;
    public RicePlate[] ricePlate;

    /// <summary>
    /// Only the first matching component counts, checked as Pasta, then BoiledRice, then Bread, and
    /// only a free plate of that kind is used. For example, with pastaPlate[0] busy and
    /// pastaPlate[1] free, pasta goes to index 1 and the loop stops.
    /// </summary>
    public void fillPlateWhichIsFree(GameObject food)
    {
        bool isPlateAssigned = false;
        if (food.GetComponent<Pasta>() != null)
        {
            for (int i = 0; i < pastaPlate.Length; i++)
            {
                if (pastaPlate[i].isFree)
                {
                    pastaPlate[i].assignFoodToPlates(food);
                    isPlateAssigned = true;
                    break;
                }
            }
        }

        else if (food.GetComponent<BoiledRice>() != null)
        {
            for (int i = 0; i < ricePlate.Length; i++)
            {
                if (ricePlate[i].isFree)
                {
                    ricePlate[i].assignFoodToPlates(food);
                    isPlateAssigned = true;
                    break;
                }
            }
        }

        else if (food.GetComponent<Bread>() != null)
        {
            for (int i = 0; i < sandWichPlate.Length; i++)
            {
                if (sandWichPlate[i].isFree)
                {
                    sandWichPlate[i].assignFoodToPlates(food);
                    isPlateAssigned = true;
                    break;
                }
            }
        }

        // Food that matched none of the three kinds, or found no free plate, is destroyed rather
        // than left loose; the tap sound plays only on success.
        if (!isPlateAssigned)
        {
            Destroy(food);
        }
        else
        {
            SoundManager.instance.itemTapSound(1f);
        }
    }

    /// <summary>
    /// Hands a stove's contents to a plate that already holds its base. A plate qualifies only if
    /// it is occupied, marked triggered and still empty in slot 0, the slot this method fills.
    /// </summary>
    public void isStoveTriggerPlate(GameObject cookedFood)
    {
        bool isPlateTriggered = false;
        if (cookedFood.GetComponent<PastaSauceStove>() != null)
        {
            for (int i = 0; i < pastaPlate.Length; i++)
            {

                if (!pastaPlate[i].isFree && pastaPlate[i].isObjectTriggered && !pastaPlate[i].isItemPlaced[0])

                {
                    // Child 1 of the stove must carry CookingItems; when it is not cooked the same
                    // check fails for every plate, nothing is assigned and the counter ends at 1.
                    if (cookedFood.transform.GetChild(1).GetComponent<CookingItems>().isCooked)
                    {
                        pastaPlate[i].assignFoodToPlates(cookedFood);
                        // Zero marks a successful hand-over, the counterpart of the 1 set at the
                        // end.
                        GameManager.instance.stoveTriggerCounter = 0;

                        // Runs only on level 2 while the flag under this key reads 0, which is
                        // also its value when never saved; the current tutorial is switched off
                        // before the next drag hint starts.
                        if (GameManager.instance.levelNumber == 2 && PlayerPrefs.GetInt("isBG8Level2Active", 0) == 0)
                        {

                            Tutorial.instance.doOffTutorial();
                            GameManager.instance.runDragTutorial(8, 3, 3, 8, 1);
                        }

                        isPlateTriggered = true;
                        break;
                    }

                }

            }

        }

        else if (cookedFood.GetComponent<RiceSauceStove>() != null)
        {
            for (int i = 0; i < ricePlate.Length; i++)
            {
                if (!ricePlate[i].isFree && ricePlate[i].isObjectTriggered && !ricePlate[i].isItemPlaced[0])
                {
                    if (cookedFood.transform.GetChild(1).GetComponent<CookingItems>().isCooked)
                    {
                        ricePlate[i].assignFoodToPlates(cookedFood);
                        GameManager.instance.stoveTriggerCounter = 0;
                        isPlateTriggered = true;
                        // Same tutorial hand-off as the pasta branch, for level 1 and its own key.
                        if (GameManager.instance.levelNumber == 1 && PlayerPrefs.GetInt("isBG3Level1Active", 0) == 0)
                        {

                            Tutorial.instance.doOffTutorial();
                            GameManager.instance.runDragTutorial(5, 3, 3, 3, 1);
                        }

                        break;
                    }
                }

            }

        }

        else if (cookedFood.GetComponent<PattyStove>() != null)
        {
            for (int i = 0; i < sandWichPlate.Length; i++)
            {
                if (!sandWichPlate[i].isFree && sandWichPlate[i].isObjectTriggered && !sandWichPlate[i].isItemPlaced[0])
                {
                    if (cookedFood.transform.GetChild(1).GetComponent<CookingItems>().isCooked)
                    {
                        sandWichPlate[i].assignFoodToPlates(cookedFood);
                        GameManager.instance.stoveTriggerCounter = 0;

                        isPlateTriggered = true;
                        break;
                    }
                }
            }
        }

        // Any failure, including contents from none of the three stove kinds, sets the counter to
        // 1.
        if (!isPlateTriggered)
        {
            GameManager.instance.stoveTriggerCounter = 1;
        }
    }

    /// <summary>
    /// Each topping tries a fixed order of plates and slots: Cheese uses sandwich slot 2, then rice
    /// slot 2. Olives use rice slot 1, then pasta slot 2. Tomato uses sandwich slot 1, then pasta
    /// slot 1. Capcicum uses pasta slot 3. For example, cheese with every sandwich slot 2 filled
    /// falls through to the rice plates.
    /// </summary>
    public void toppingOnPlateIfAllowed(GameObject topping)
    {
        bool isVegitableAssigned = false;
        if (topping.GetComponent<Cheese>() != null)
        {
            for (int i = 0; i < sandWichPlate.Length; i++)
            {
                if (!sandWichPlate[i].isFree && sandWichPlate[i].isObjectTriggered && !sandWichPlate[i].isItemPlaced[2])
                {
                    // A clone is placed, not the dragged topping, and the method returns at once
                    // so the topping lands on one plate only.
                    GameObject temp = makeCloneOfTopping(topping);

                    sandWichPlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;
                }


            }


            for (int i = 0; i < ricePlate.Length; i++)
            {
                if (!ricePlate[i].isFree && ricePlate[i].isObjectTriggered && !ricePlate[i].isItemPlaced[2])
                {

                    GameObject temp = makeCloneOfTopping(topping);

                    ricePlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;
                }
            }

        }

        else if (topping.GetComponent<Olives>() != null)
        {
            for (int i = 0; i < ricePlate.Length; i++)
            {
                if (!ricePlate[i].isFree && ricePlate[i].isObjectTriggered && !ricePlate[i].isItemPlaced[1])
                {

                    GameObject temp = makeCloneOfTopping(topping);

                    ricePlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;

                }
            }

            for (int i = 0; i < pastaPlate.Length; i++)
            {
                if (!pastaPlate[i].isFree && pastaPlate[i].isObjectTriggered && !pastaPlate[i].isItemPlaced[2])
                {
                    GameObject temp = makeCloneOfTopping(topping);

                    pastaPlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;

                }
            }

        }

        else if (topping.GetComponent<Tomato>() != null)
        {
            for (int i = 0; i < sandWichPlate.Length; i++)
            {
                if (!sandWichPlate[i].isFree && sandWichPlate[i].isObjectTriggered && !sandWichPlate[i].isItemPlaced[1])
                {

                    GameObject temp = makeCloneOfTopping(topping);

                    sandWichPlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;

                }
            }
            for (int i = 0; i < pastaPlate.Length; i++)
            {
                if (!pastaPlate[i].isFree && pastaPlate[i].isObjectTriggered && !pastaPlate[i].isItemPlaced[1])
                {
                    GameObject temp = makeCloneOfTopping(topping);

                    pastaPlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;

                }
            }
        }

        else if (topping.GetComponent<Capcicum>() != null)
        {
            for (int i = 0; i < pastaPlate.Length; i++)
            {
                if (!pastaPlate[i].isFree && pastaPlate[i].isObjectTriggered && !pastaPlate[i].isItemPlaced[3])
                {
                    GameObject temp = makeCloneOfTopping(topping);

                    pastaPlate[i].assignFoodToPlates(temp);
                    isVegitableAssigned = true;
                    return;

                }
            }
        }

        // Each success returns early, so this is reached only when no plate took the topping or it
        // matched none of the four kinds.
        if (!isVegitableAssigned)
        {
            GameManager.instance.toppingTriggerCounter = 1;
        }
    }

    /// <summary>
    /// Copies the topping at its own position with no rotation and strips VegitableForTopping,
    /// Rigidbody2D and BoxCollider2D from the copy so it stays put. The original is hidden by
    /// setting its Image alpha to 0 rather than being destroyed. Unity's Destroy takes effect after
    /// the current update, so the returned clone still has those components this frame.
    /// </summary>
    GameObject makeCloneOfTopping(GameObject topping)
    {
        GameObject temp = Instantiate(topping, topping.transform.position, Quaternion.identity);
        Destroy(temp.GetComponent<VegitableForTopping>());
        Destroy(temp.GetComponent<Rigidbody2D>());
        Destroy(temp.GetComponent<BoxCollider2D>());
        topping.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        return temp;
    }

    /// <summary>
    /// Forwards the drop to GameManager unchanged.
    /// </summary>
    public void itemDroped(GameObject dropedItem)
    {
        GameManager.instance.ItemDroped(dropedItem);
    }

    /// <summary>
    /// Forwards the shelf number to GameManager unchanged.
    /// </summary>
    public void freeWaitingShelf(int number)
    {
        GameManager.instance.freeWaitingShelf(number);
    }

}
