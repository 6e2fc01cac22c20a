/*
 * Passes table interactions on to GameManager. Tapped items go to its plate or stove assignment,
 * and every kind of drop, from toppings to pizza plates, goes to the same ItemDroped call. It
 * keeps no state of its own.
 */
using UnityEngine;

public class TableManager : MonoBehaviour
{
    public void assignFoodToPlates(GameObject food)
    {
        GameManager.instance.assignTappingItemToPlate(food);

    }

    public void assignFoodToStove(GameObject food)
    {
        GameManager.instance.assignTappingItemToStove(food);
    }

    public void toppingDroped(GameObject topping)
    {
        GameManager.instance.ItemDroped(topping);
    }

    public void dropDrinks(GameObject drinks)
    {
        GameManager.instance.ItemDroped(drinks);
    }

    public void pizzaDroped(GameObject pizza)
    {
        GameManager.instance.ItemDroped(pizza);
    }
    
    public void kitchupDroped(GameObject kitchup)
    {
        GameManager.instance.ItemDroped(kitchup);
    }

    public void pizzaPlateDroped(GameObject pizzaPlate)
    {
        GameManager.instance.ItemDroped(pizzaPlate);
    }
}
