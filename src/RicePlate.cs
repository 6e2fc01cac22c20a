using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Plate for the rice dish. Boiled rice is the base. Sauce, olives and cheese are toppings tracked
/// in isItemPlaced slots 0, 1 and 2.
/// </summary>
public class RicePlate : Plate
{
    public override void assignFoodToPlates(GameObject food)
    {

        //check if boiled Rice is recieved
        if (food.GetComponent<BoiledRice>() != null)
        {
            // Only the base marks the plate as taken. Toppings leave isFree as it is.
            isFree = false;

            PlayerPrefs.SetInt("isBG0Level1Active", 1);
            // The base sets no isItemPlaced slot, so the naming in commonThingsForSetParent leaves
            // name empty for rice alone.
            commonThingsForSetParent(food, 1, 0);
        }
        //right sauce stove
        else if (food.GetComponent<RiceSauceStove>() != null)
        {
            PlayerPrefs.SetInt("isBG2Level1Active", 1);

            // Set before commonThingsForSetParent, which builds the plate name from isItemPlaced.
            // Setting it later would leave the name one step behind.
            isItemPlaced[0] = true;

            //assign sauce rice to plate
            commonThingsForSetParent(food.transform.GetChild(1).gameObject, 2, 1);

            //handle stove coroutine activity and sounds activities
            //check if item was reserved so place it on given shelf
            if (food.GetComponent<RiceSauceStove>().isReserved)
            {
                //sauce was reserved so the reserved shelf is freed
                plateManager.freeWaitingShelf(food.GetComponent<RiceSauceStove>().reservedPlaceNumber);
                // The sauce child has already been reparented onto the plate, so destroying the
                // stove does not take the sauce with it.
                Destroy(food);
            }
            //otherwise it will continue cooking 
            else
            {
                // An unreserved stove is hidden and marked free instead of destroyed, so it can
                // take the next food.
                food.GetComponent<Image>().enabled = false;

                //update variable
                food.GetComponent<RiceSauceStove>().isFree = true;

                //this place is to turn off flame and sparks
                food.GetComponent<RiceSauceStove>().particles.SetActive(false);

                //stop burn coroutine if its main coroutine is also running
                if(GameManager.instance.levelNumber != 1)
                {
                    // Once isItemBurnt is true the burn coroutine has already run to its end.
                    if (!food.GetComponent<RiceSauceStove>().isItemBurnt)
                    {
                        food.GetComponent<RiceSauceStove>().StopCoroutine(food.GetComponent<RiceSauceStove>().burnCoroutine);
                    }
                }
                
            }
        }

        //check if olives is recieved
        else if (food.GetComponent<Olives>() != null)
        {
            //now strart olives things
            isItemPlaced[1] = true;

            //commonThings to add olives in plate
            commonThingsForSetParent(food, 3, 2);
        }

        //check if chees is recieved
        else if (food.GetComponent<Cheese>() != null)
        {
            //now strart cheese things
            isItemPlaced[2] = true;

            //commonThings to add cheese in plate
            commonThingsForSetParent(food, 4, 3);
        }
    }

    //function to place food at correct position
    public void commonThingsForSetParent(GameObject item, int siblingNumber, int positionNumber)
    {
        //place sound
        SoundManager.instance.itemPlacedSound();

        isObjectTriggered = false;
        //item placed at its position
        item.transform.position = positionObjects[positionNumber].transform.position;
        item.GetComponent<Image>().sprite = changeImagesOfItems[positionNumber];
        item.GetComponent<Image>().SetNativeSize();
        item.transform.SetParent(this.transform);
        item.transform.localScale = Vector3.one;
        // Sibling index sets draw order. The base is at 1, below the sauce at 2, olives at 3 and
        // cheese at 4.
        item.transform.SetSiblingIndex(siblingNumber);
       

        isObjectTriggered = false;

        //the base alone is no dish
        name = "";
        //rs
        if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == false)
        {
            // The name is R followed by codes for the toppings present. If no topping flag is set,
            // no branch matches and name stays empty.
            name = ("RS");
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == false)
        {
            name = "RO";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == false && isItemPlaced[2] == true)
        {
            name = "RC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == true)
        {
            name = "RSCO";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == true)
        {
            name = "RSC";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == true)
        {
            name = "RCO";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == false)
        {
            name = "RSO";
        }


    }






}
