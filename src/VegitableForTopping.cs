/*
 * Lets a topping be picked up and dragged while it is movable, then reports the drop to the table
 * manager; placeItemOnOriginalPosition tweens it back to its base and, only on arrival, restores
 * its old parent, full opacity and normal scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base for the draggable toppings; a topping that went onto a plate or a pizza is left transparent
/// and shows again back at its base.
/// </summary>
public class VegitableForTopping : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Header("Managers")]
    public TableManager tableManager;

    [Header("GameObjects")]
    public GameObject basePosition;
    public GameObject parent;
    public GameObject oldParent;

    [Header("Camera")]
    public Camera mainCamera;

    [Header("Variables")]
    public bool isMoveAble;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            SoundManager.instance.itemPickSound();
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            transform.SetParent(parent.transform);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        tableManager.toppingDroped(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            Vector3 newVector = Input.mousePosition;
            // The item follows 30 screen pixels above the pointer, converted to world space
            // through the camera.
            newVector.y += 30;
            transform.position = mainCamera.ScreenToWorldPoint(newVector);
        }
    }

    public void placeItemOnOriginalPosition()
    {
        LeanTween.move(gameObject, basePosition.transform.position, 0.3f).setOnComplete(() =>
        {
            transform.SetParent(oldParent.transform);
            // Alpha goes back to 1, undoing the transparency of a topping that was used.
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            transform.localScale = Vector3.one;
        });
    }
}
