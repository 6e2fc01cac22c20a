/*
 * Pasta plate that builds a dish from pasta, sauce and up to three toppings dropped on it.
 * assignFoodToPlates picks a branch by the food's component type and records the ingredient in
 * isItemPlaced. It then hands the object to commonThingsForSetParent, which snaps it into a slot
 * and rebuilds the plate's code from the flags. Sauce arrives as a whole stove object, so that
 * branch also releases or destroys the stove.
 */
using UnityEngine;
using UnityEngine.UI;

public class PastaPlate : Plate
{
    public override void assignFoodToPlates(GameObject food) {
        GameManager.instance.toppingTriggerCounter = 0;
        if (food.GetComponent<Pasta>() != null)
        {
            isFree = false;
            PlayerPrefs.SetInt("isBG5Level2Active", 1);
            commonThingsForSetParent(food, 1, 0);
        }
        else if (food.GetComponent<PastaSauceStove>()!=null)
        {
            // Flag and slot indexes are offset: sauce sets flag 0 but uses position 1 and sibling
            // 2, and tomato uses flag 1, position 2 and sibling 3. Pasta takes position 0 and
            // sibling 1 and sets no flag.
            isItemPlaced[0] = true;
            PlayerPrefs.SetInt("isBG7Level2Active", 1);
            // Child 1 of the stove is the item that assignFoodToStove moved to sibling index 1, so
            // the cooked sauce, not the stove, goes onto the plate.
            commonThingsForSetParent(food.transform.GetChild(1).gameObject, 2, 1);
            if(food.GetComponent<Stove>().isReserved)
            {
                // A reserved stove has its shelf slot at reservedPlaceNumber released and is
                // destroyed; otherwise the stove stays, hidden and marked free for reuse.
                plateManager.freeWaitingShelf(food.GetComponent<Stove>().reservedPlaceNumber);
                Destroy(food);
            }
            else
            {
                food.GetComponent<Image>().enabled = false;
                food.GetComponent<Stove>().isFree = true;
                food.GetComponent<Stove>().particles.SetActive(false);
                // The burn coroutine is only started on levels other than 2, and it has already
                // finished once the item is burnt, so it is stopped only when it can still be
                // running.
                if(GameManager.instance.levelNumber!=2 && !food.GetComponent<Stove>().isItemBurnt)
                {
                    food.GetComponent<Stove>().StopCoroutine(food.GetComponent<Stove>().burnCoroutine);
                }
                
            }
        }
        else if(food.GetComponent<Tomato>()!=null)
        {
            isItemPlaced[1] = true;
            commonThingsForSetParent(food, 3, 2);
          
        }
        else if(food.GetComponent<Olives>()!=null)
        {
            isItemPlaced[2] = true;
            commonThingsForSetParent(food, 4, 3);
            
        }
        else if (food.GetComponent<Capcicum>() != null)
        {
            isItemPlaced[3] = true;
            commonThingsForSetParent(food, 5, 4);
            
        }
    }

    public void commonThingsForSetParent(GameObject item, int siblingNumber, int positionNumber)
    {
        SoundManager.instance.itemPlacedSound(1.0f);

        isObjectTriggered = false;
        // The position is set before re-parenting. SetParent keeps world position by default, so
        // the item stays on the slot and only its scale is reset.
        item.transform.position = positionObjects[positionNumber].transform.position;
        item.GetComponent<Image>().sprite = changeImagesOfItems[positionNumber];
        item.GetComponent<Image>().SetNativeSize();
        item.transform.SetParent(this.transform);
        item.transform.localScale = Vector3.one;
        item.transform.SetSiblingIndex(siblingNumber);
        isObjectTriggered = false;


        // With no topping flags set, no branch matches and the plate has no dish code.
        name = "";
        // name is the string field declared in Plate, which hides Object.name, so the GameObject's
        // own name does not change. Each branch needs an exact flag pattern: sauce and olives
        // alone, as [true,false,true,false], give PSO.
        if(isItemPlaced[0] == true && isItemPlaced[1]==false && isItemPlaced[2]==false && isItemPlaced[3]==false)
        {
            name = "PS";
        }
        else if(isItemPlaced[0] == false && isItemPlaced[1]==true && isItemPlaced[2]==false && isItemPlaced[3]==false)
        {
            name = "PT";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == false && isItemPlaced[2] == true && isItemPlaced[3] == false)
        {
            name = "PO";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == false && isItemPlaced[2] == false && isItemPlaced[3] == true)
        {
            name = "PC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == false && isItemPlaced[3] == false)
        {
            name = "PST";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == true && isItemPlaced[3] == false)
        {
            name = "PSO";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == false && isItemPlaced[3] == true)
        {
            name = "PSC";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == true && isItemPlaced[3] == false)
        {
            name = "PTO";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == false && isItemPlaced[3] == true)
        {
            name = "PTC";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == false && isItemPlaced[2] == true && isItemPlaced[3] == true)
        {
            name = "POC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == true && isItemPlaced[3] == false)
        {
            name = "PSTO";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == true && isItemPlaced[3] == true)
        {
            name = "PSOC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == false && isItemPlaced[3] == true)
        {
            name = "PSTC";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == true && isItemPlaced[3] == true)
        {
            name = "PTOC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == true && isItemPlaced[3] == true)
        {
            name = "PSTOC";
        }
    }
}
