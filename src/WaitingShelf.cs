/*
 * Holds one shelf slot. The trigger callbacks track whether something overlaps the slot. Assigning
 * a dish marks the slot taken and records the slot on the dish's Stove, then reparents the dish
 * here, centres it and resets its scale.
 */
using UnityEngine;

/// <summary>
/// One shelf slot; a cooked dish put here reserves it and is dragged on from here.
/// </summary>
public class WaitingShelf : MonoBehaviour
{
    [Header("Variables")]
    public bool isObjectTriggered;
    public bool isFree;
    public int placeNumber;

    private void OnTriggerEnter2D(Collider2D other)
    {
        isObjectTriggered = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isObjectTriggered = false;
    }

    public void assignDishToWaitingShelf(GameObject dish)
    {
        isFree = false;
        isObjectTriggered = false;

        // Precondition: the dish carries a Stove component.
        Stove stove = dish.GetComponent<Stove>();
        stove.isReserved = true;
        stove.reservedPlaceNumber = placeNumber;
        stove.basePosition = gameObject;
        stove.oldParent = gameObject;

        dish.transform.SetParent(transform);
        dish.transform.position = transform.position;
        dish.transform.localScale = Vector3.one;
        SoundManager.instance.itemPlacedSound();
    }
}
