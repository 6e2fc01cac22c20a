using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Base for draggable stoves. Subclasses override assignFoodToStove. Dragging works only while
/// isMoveAble, which a subclass sets once the food is cooked.
/// </summary>
public class Stove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{

    [Header("Managers")]
    public StoveManager stoveManager;

    [Header("GameObjects")]
    public GameObject[] itemPlacePosition;
    public GameObject basePosition;
    public GameObject itemForCooking;
    public GameObject flame;
    public GameObject parent;
    public GameObject oldParent;
    public GameObject particles;

    [Header("Coroutines")]
    public Coroutine cookCoroutine;
    public Coroutine burnCoroutine;

    [Header("Camera")]
    public Camera mainCamera;

    [Header("Variables")]
    public bool isFree;
    public bool isItemBurnt;
    public bool isMoveAble;
    public bool isReserved;
    /// <summary>
    /// Waiting-shelf index freed when a reserved stove is served or trashed.
    /// </summary>
    public int reservedPlaceNumber;



    public virtual void assignFoodToStove(GameObject food)
    {
        
    }

    #region Drag Drop

    //DRAG DROP FUNCTIONALITY
    public void OnPointerDown(PointerEventData eventData)
    {
        //pick sound
        SoundManager.instance.itemPickSound();

        // The pick sound plays on every press, even when the stove cannot move. The drop is always
        // passed on to the stove manager.
        if (isMoveAble == true)
        {
            //stop animation
            transform.GetComponent<Animation>().Stop();
            
            //turn off flame
            flame.SetActive(false);

            //scal item up
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            //set parent so it can be dragged freely outside panel
            transform.SetParent(parent.transform);
            
        }

    }
    //droped
    public void OnPointerUp(PointerEventData eventData)
    {

        //stove manger will handle the rest 
        stoveManager.itemDroped(transform.gameObject);

    }
    //drag
    public void OnDrag(PointerEventData eventData)
    {
        //only stove that is ready to be served
        if (isMoveAble == true)
        {
            //drag item
            Vector3 newPoint = Input.mousePosition;
            // Offset 30 pixels up so the finger does not cover the stove.
            newPoint.y += 30;

            transform.position = mainCamera.ScreenToWorldPoint(newPoint);
        }
    }

    //place food at base position
    public void placeItemOnOriginalPosition()
    {
        // Parent and scale are restored only when the 0.3 s move completes. Until then the stove
        // stays under the drag parent. The Image hidden when it was served is shown again.
        LeanTween.move(transform.gameObject, basePosition.transform.position, 0.3f).setOnComplete(()=> 
        { 
            transform.SetParent(oldParent.transform);
            transform.GetComponent<Image>().enabled = true;
            //scal to old size
            transform.localScale = Vector3.one;
        });
    }


    #endregion

}
