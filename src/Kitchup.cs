/*
 * Draggable ketchup bottle. Pressing swaps to the held sprite (index 0), enlarges it and reparents
 * it under parent, and dragging keeps it 30 pixels above the pointer. Release passes it to
 * tableManager.kitchupDroped, and placeItemOnOriginalPosition tweens it back over 0.3 s, restoring
 * the resting sprite (index 1) and scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Kitchup : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

	[Header("Managers")]
	public TableManager tableManager;

	[Header("GameObjects")]
	public GameObject basePosition;
	public GameObject parent;
	public GameObject oldParent;

	[Header("Ui Stuff")]
	public Sprite[] kitchupImages;

	[Header("Camera")]
	public Camera mainCamera;

	[Header("Variables")]
	public bool isFree;
	public bool isMoveAble;


	virtual public void assignFoodToStove(GameObject food)
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (isMoveAble) {
			transform.GetComponent<Image> ().sprite = kitchupImages [0];
			// SetNativeSize resizes the Image after each sprite swap, so both the held and resting
			// sprites show at their own pixel size.
			transform.GetComponent<Image> ().SetNativeSize ();
			transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			transform.SetParent (parent.transform);
		} 

	}

	public void OnPointerUp(PointerEventData eventData)
	{
		tableManager.kitchupDroped (gameObject);

	}

	public void OnDrag(PointerEventData eventData)
	{
		if (isMoveAble) {
			Vector3 newVector = Input.mousePosition;
			newVector.y=newVector.y+30;
			transform.position = mainCamera.ScreenToWorldPoint (newVector);
		}
	}

	public void placeItemOnOriginalPosition(){
	
		LeanTween.move (gameObject, basePosition.transform.position,0.3f).setOnComplete (()=>{
			transform.SetParent(oldParent.transform);
			transform.GetComponent<Image>().sprite= kitchupImages[1];
			transform.GetComponent<Image> ().SetNativeSize ();
			transform.localScale = Vector3.one;
		});
	}


}
