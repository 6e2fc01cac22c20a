/*
 * Base for drag-and-drop drink machines. On press, objectToDrag is enlarged to 1.2 and moved under
 * parent, and each drag keeps it 30 pixels above the pointer through mainCamera. Release always
 * hands this GameObject to tableManager.dropDrinks, even when dragging is disabled, and Juicer
 * overrides the two empty virtual hooks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JuiceAndCoffee : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler{

	[Header("Variables")]
	public bool isLocked; 
	public bool isMoveAble;
	/// <summary>
	/// Hides the inherited Object.name; Juicer writes "D" here when filling ends, leaving the
	/// GameObject's own name unchanged.
	/// </summary>
	public string name;

	[Header("Sprites")]
	public Sprite rawImages;
	public Sprite[] pouringImages;
	public Image pouring;
	public Image fillingOfDrink;


    [Header("Managers")]
    public TableManager tableManager;
	
	[Header("Camera")]
	public Camera mainCamera;

	[Header("GameObjects")]
	public GameObject oldParent;
	public GameObject parent;
	public GameObject basePosition;
	public GameObject objectToDrag;

	virtual public void startFillingDrinks()
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.instance.itemPickSound(1);
		Debug.Log ("Hello");
		if (isMoveAble) {
			Debug.Log ("Hello in");
			objectToDrag.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			objectToDrag.transform.SetParent (parent.transform);
		} 

	}

	public void OnPointerUp(PointerEventData eventData)
	{
		tableManager.dropDrinks (gameObject);

	}

	public void OnDrag(PointerEventData eventData)
	{
		if (isMoveAble) {
			Vector3 newVector = Input.mousePosition;
			newVector.y=newVector.y+30;
			objectToDrag.transform.position = mainCamera.ScreenToWorldPoint (newVector);
		}
	}

	virtual public void placeItemOnOriginalPosition(){

	}



}
