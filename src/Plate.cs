/*
 * Base class for draggable plates. It tracks trigger contact, lets the player drag the plate with
 * an upward offset while isMovable is set, and reports every release to PlateManager.itemDroped.
 * assignFoodToPlates is an empty virtual hook that subclasses such as PastaPlate override to
 * accept food.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Plate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Header("Managers")]
    public PlateManager plateManager;

    [Header("Variables")]
    public bool isMovable;
    public bool isFree;
    public bool isObjectTriggered;
    public bool[] isItemPlaced;
    /// <summary>
    /// Subclasses write their dish code here; the field hides Object.name, so the GameObject name
    /// is not changed.
    /// </summary>
    public string name;

    [Header("GameObjects")]
    public GameObject[] positionObjects;
    public GameObject basePosition;
    public GameObject parent;
    public GameObject oldParent;

    [Header("Camera")]
    public Camera mainCamera;

    [Header("Sprites")]
    public Sprite[] changeImagesOfItems;

    private void OnTriggerEnter2D(Collider2D other)
    {
        isObjectTriggered = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isObjectTriggered = false;
    }

    public virtual void assignFoodToPlates(GameObject food) { }

    #region  Interface Methods
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMovable)
        {
            SoundManager.instance.itemPickSound(1.0f);

            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            // placeItemOnOriginalPosition undoes this re-parenting and the enlarged scale.
            transform.SetParent(parent.transform);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        plateManager.itemDroped(transform.gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMovable)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition.y += 30f;
            transform.position = mainCamera.ScreenToWorldPoint(mousePosition);
        }
    }
    #endregion

    public void placeItemOnOriginalPosition()
    {
        // After a 0.3 s tween to basePosition, the completion callback restores oldParent, scale 1
        // and an enabled Image.
        LeanTween.move(transform.gameObject, basePosition.transform.position, 0.3f).setOnComplete(() =>
        {
            transform.SetParent(oldParent.transform);
            transform.GetComponent<Image>().enabled = true;
            transform.localScale = Vector3.one;

        });
    }
}
