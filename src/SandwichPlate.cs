using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Plate for the sandwich. Bread is the base. Patty, tomato and cheese are tracked in isItemPlaced
/// slots 0, 1 and 2.
/// </summary>
public class SandwichPlate : Plate
{
    [Header("GameObjects")]
    public GameObject top;

    [Header("Sprite")]
    public Sprite topImage;

    public override void assignFoodToPlates(GameObject food)
    {
        //check if bread is recieved
        if (food.GetComponent<Bread>() != null)
        {
            // Only the bread marks the plate as taken. Toppings leave isFree as it is.
            isFree = false;
            //destroy boiled component
            Destroy(food.GetComponent<BoiledItems>());

            // Bread goes to sibling 1, position 0. A top piece cloned from the top template then
            // goes to sibling 5, position 4, drawing above the patty at 4 and the cheese at 3.
            commonThingsForSetParent(food,1,0);


            //object when full sandwich to be 
            GameObject obj = Instantiate(top, positionObjects[4].transform.position, Quaternion.identity);
            obj.SetActive(true);

            obj.GetComponent<Image>().sprite = topImage;
            obj.GetComponent<Image>().SetNativeSize();

            // commonThingsForSetParent parents the clone to the plate. With no topping flags set
            // yet, name ends empty.
            commonThingsForSetParent(obj, 5, 4);
        }
        //check if patty stove is recieved
        else if (food.GetComponent<PattyStove>() != null)
        {
            //now start patty things
            isItemPlaced[0] = true;

            //assign patty to plate
            commonThingsForSetParent(food.transform.GetChild(1).gameObject, 4, 3);

            //handle stove coroutine activity and sounds activities
            //check if item was reserved so place it on given shelf
            if (food.GetComponent<PattyStove>().isReserved)
            {
                //patty was reserved so the reserved shelf is freed
                plateManager.freeWaitingShelf(food.GetComponent<PattyStove>().reservedPlaceNumber);
                // The patty child is already on the plate, so destroying the stove keeps it.
                Destroy(food);
            }
            //otherwise it will continue cooking 
            else
            {
                //update variable
                food.GetComponent<PattyStove>().isFree = true;

                //this place is to turn off flame and sparks
                food.GetComponent<PattyStove>().particles.SetActive(false);

                //stop burn coroutine if its main coroutine is also running
                if (!food.GetComponent<PattyStove>().isItemBurnt)
                {
                    // This check has no level condition: burnCoroutine is stopped whenever the
                    // patty is not burnt.
                    food.GetComponent<PattyStove>().StopCoroutine(food.GetComponent<PattyStove>().burnCoroutine);
                }

            }
        }

        //check if Tomato is recieved
        else if (food.GetComponent<Tomato>() != null)
        {
            //now strart tomato things
            isItemPlaced[1] = true;

            //commonThings to add tomato in plate
            commonThingsForSetParent(food,2,1);
        }
        //check if chees is recieved
        else if (food.GetComponent<Cheese>() != null)
        {
            //now strart cheese things
            isItemPlaced[2] = true;

            //commonThings to add cheese in plate
            commonThingsForSetParent(food,3,2);
        }
    }

    //function to place food at correct position
    public void commonThingsForSetParent(GameObject item,int siblingNumber, int positionNumber)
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
        item.transform.SetSiblingIndex(siblingNumber);
        

        isObjectTriggered = false;

        //the base alone is no dish
        name = "";
        //sp
        if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == false)
        {
            // The name is S followed by codes for the toppings present. The full set is SPCT, and
            // no flags leaves name empty.
            name = ("SP");
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == false)
        {
            name = "ST";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == false && isItemPlaced[2] == true)
        {
            name = "SC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == true)
        {
            name = "SPCT";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == false && isItemPlaced[2] == true)
        {
            name = "SPC";
        }
        else if (isItemPlaced[0] == false && isItemPlaced[1] == true && isItemPlaced[2] == true)
        {
            name = "STC";
        }
        else if (isItemPlaced[0] == true && isItemPlaced[1] == true && isItemPlaced[2] == false)
        {
            name = "SPT";
        }

       
    }
}
