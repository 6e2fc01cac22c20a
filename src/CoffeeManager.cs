/*
 * Tells every Coffee in the array to start filling drinks.
 */
using UnityEngine;

public class CoffeeManager : MonoBehaviour {

	public Coffee[] coffee;

	public void  fillCups(){
		for (int i = 0; i < coffee.Length; i++) {
			coffee [i].startFillingDrinks ();
		}
	}

}
