/*
 * Matches items the player drops onto customers and relays customer timing and tutorial checks to
 * the GameManager singleton. Each check method scans every customer's wanted item names for one
 * equal to the dropped object's component name. Only customers whose isObjectTriggered flag is set
 * can match. The first match is delivered, and the dropped object is reset for reuse. When nothing
 * matches, the method sets the matching GameManager trigger counter to 2.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class CustomerManager : MonoBehaviour
{

	[Header ("Scripts")]
	public Customer[] customers;

	public void sendCustomers (int number, JsonData data)
	{
		customers [number].sendCustomer (data);
	}

	public void checkIfPlateThrowOnCustomer (GameObject plate)
	{
		for (int i = 0; i < customers.Length; i++) {
			for (int j = 0; j < customers [i].itemNames.Count; j++) {
				// The component's name is compared, not a list index, so the first triggered
				// customer wanting that name takes the plate.
				if (customers [i].isObjectTriggered && customers [i].itemNames [j].Equals (plate.GetComponent<Plate> ().name)) {
					// Delivering a plate on level 1 or 2 saves a per-level PlayerPrefs flag set to
					// 1.
					if (GameManager.instance.levelNumber == 1) {
						PlayerPrefs.SetInt ("isBG3Level1Active", 1);
					}else if (GameManager.instance.levelNumber == 2) {
						PlayerPrefs.SetInt ("isBG8Level2Active", 1);
					}
					customers [i].itemRecieved (plate.GetComponent<Plate> ().name);
					// Overwriting the slot with "Garbage" instead of removing it keeps the list
					// length and indices stable and stops the same slot from matching again.
					customers [i].itemNames [j] = "Garbage";
					customers [i].isObjectTriggered = false;
					plate.GetComponent<Image> ().enabled = false;
					plate.GetComponent<Plate> ().isFree = true;
					plate.GetComponent<Plate> ().isObjectTriggered = false;
					// Starts at 1, so the first child is kept; children named PlaceHolders are
					// also kept, and every other child is destroyed.
					for (int k = 1; k < plate.transform.childCount; k++) {
						if (plate.transform.GetChild (k).name != "PlaceHolders") {
							Destroy (plate.transform.GetChild (k).gameObject);
						}
					}
					// Clears every placement flag so the emptied plate can take items again.
					for (int k = 0; k < plate.GetComponent<Plate> ().isItemPlaced.Length; k++) {
						plate.GetComponent<Plate> ().isItemPlaced [k] = false;
					}
					return;
				}
			}
		}
		// Reached only when no triggered customer wanted this plate.
		GameManager.instance.plateTriggerCounter = 2;
	}

	public void checkIfCoffeeOrDrinkThrowOnCustomer (GameObject drinkOrCoffee)
	{
		for (int i = 0; i < customers.Length; i++) {
			for (int j = 0; j < customers [i].itemNames.Count; j++) {
				if (customers [i].isObjectTriggered && customers [i].itemNames [j].Equals (drinkOrCoffee.GetComponent<JuiceAndCoffee> ().name)) {
					customers [i].itemNames [j] = "Garbage";
					customers [i].itemRecieved (drinkOrCoffee.GetComponent<JuiceAndCoffee> ().name);
					customers [i].isObjectTriggered = false;
					drinkOrCoffee.GetComponent<JuiceAndCoffee> ().objectToDrag.SetActive (false);
					// A successful drop resets this counter to 0; a miss sets it to 2 below.
					GameManager.instance.juiceCoffeeTriggerCounter = 0;
					return;
				}
			}
		}
		GameManager.instance.juiceCoffeeTriggerCounter = 2;
	}

	public void checkIfPizzaThrowOnCustomer (GameObject pizza)
	{
		for (int i = 0; i < customers.Length; i++) {
			for (int j = 0; j < customers [i].itemNames.Count; j++) {
				if (customers [i].isObjectTriggered && customers [i].itemNames [j].Equals (pizza.GetComponent<PizzaPlaceHolders> ().name)) {
					customers [i].itemRecieved (pizza.GetComponent<PizzaPlaceHolders> ().name);
					customers [i].itemNames [j] = "Garbage";
					customers [i].isObjectTriggered = false;
					pizza.GetComponent<PizzaPlaceHolders> ().isFree = true;
					pizza.GetComponent<PizzaPlaceHolders> ().isKitchupPlaced = false;
					pizza.GetComponent<PizzaPlaceHolders> ().isObjectTriggered = false;
					// Hides every child, which leaves the holder visually empty while the objects
					// stay in place for reuse.
					for (int k = 0; k < pizza.transform.childCount; k++) {
						Debug.Log ("False");
						pizza.transform.GetChild (k).gameObject.SetActive (false);
					}
					Debug.Log (pizza.name);
					// Alpha 0 makes the holder's image invisible without deactivating the object.
					pizza.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
					GameManager.instance.placeHolderForPizzaFree ();
					return;
				}
			}
		}
		GameManager.instance.pizzaPlaceHolderTriggerCounter = 2;
	}

	public bool isTimesUpOfLevel ()
	{
		return GameManager.instance.isTimeOut;
	}

	public void timesUpSendNextCustomer (int customerNumber)
	{
		GameManager.instance.timesUpSendNextCustomer (customerNumber);
	}

	public void sendAllCustomersBackTimesUp ()
	{
		for (int i = 0; i < customers.Length; i++) {
			customers [i].sendAllCustomersBackTimesUp ();
		}
	}

	/// <summary>
	/// Runs only while the level's flag still reads 0, which is also the default when the key was
	/// never saved; both levels pass the same arguments.
	/// </summary>
	public void runTutorial ()
	{
		if (GameManager.instance.levelNumber == 1 && PlayerPrefs.GetInt ("isBG4Level1Active", 0) == 0) {
			Tutorial.instance.doOffTutorial ();
			GameManager.instance.runTapTutorial (4, 4, 4, 1);
		} else if (GameManager.instance.levelNumber == 2 && PlayerPrefs.GetInt ("isBG4Level2Active", 0) == 0) {
			Tutorial.instance.doOffTutorial ();
			GameManager.instance.runTapTutorial (4, 4, 4, 1);
		}
	}

	/// <summary>
	/// Level 2 checks a different flag key and passes different tutorial arguments than level 1.
	/// </summary>
	public void runStartingTutorial ()
	{
		if (GameManager.instance.levelNumber == 1 && PlayerPrefs.GetInt ("isBG0Level1Active", 0) == 0) {
			GameManager.instance.runTapTutorial (0, 0, 0, 0);
		} else if (GameManager.instance.levelNumber == 2 && PlayerPrefs.GetInt ("isBG5Level2Active", 0) == 0) {
			GameManager.instance.runTapTutorial (6, 0, 5, 0);
		}
	}
}
