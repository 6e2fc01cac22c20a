/*
 * Serving plate that can hold a pizza and a ketchup pour, in either order, and records the mix in
 * name as P, K or PK. placePizza shows the plate's own pizza object and destroys the dropped one.
 * placeKitchup locks the plate and the bottle, and kitchupPouring grows the ketchup image in
 * steps, then returns the bottle and unlocks both. Dragging works as in the other draggable items
 * and reports releases to TableManager.pizzaPlateDroped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PizzaPlaceHolders : MonoBehaviour, IPointerDownHandler,IPointerUpHandler, IDragHandler
{
    [Header("Variables")]
    public bool isFree;
    public bool isKitchupPlaced;
    public bool isLocked;
    public bool isObjectTriggered;
    public bool isMoveAble;
    /// <summary>
    /// This field hides Object.name, so assigning name changes the order code, not the GameObject's
    /// name.
    /// </summary>
    public string name;

    [Header("GameObjects")]
    public GameObject pizza;
    public GameObject kitchup;
    public GameObject[] kitchupPlaces;
    public GameObject basePosition;
    public GameObject parent;
    public GameObject oldParent;

    [Header("Managers")]
    public TableManager tableManager;

    [Header("Camera")]
    public Camera mainCamera;

    private void OnTriggerEnter2D(Collider2D other)
    {
        isObjectTriggered = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isObjectTriggered = false;
    }

    public void placePizza(GameObject item)
    {
        isFree = false;
    
        pizza.SetActive(true);
        // This covers ketchup poured onto an empty plate first; the opposite order is handled at
        // the end of kitchupPouring.
        if(isKitchupPlaced)
        {
            name = "PK";
        }
        else
        {
            name = "P";
        }
        Destroy(item);
    }

    public void placeKitchup(GameObject item)
    {
        isKitchupPlaced = true;
        isMoveAble = false;
        isObjectTriggered = false;

        item.GetComponent<Kitchup>().isMoveAble = false;
        item.transform.position = kitchupPlaces[0].transform.position;
        // The ketchup image starts at scale zero and kitchupPouring grows it.
        kitchup.transform.localScale = Vector3.zero;
        kitchup.SetActive(true);

        StartCoroutine(kitchupPouring(GameConstants.timeOfKitchupPouring, item));
    }

    IEnumerator kitchupPouring(float time,GameObject item)
    {
        
         float timeOfPouring = time;
        
        while (true)
        {
            SoundManager.instance.saucePouringSound(1.0f);
            // Scale is computed before time drops, so with time 2 the steps set scales 0, 0.25,
            // 0.5 and 0.75. Each step lasts 0.5 s: the bottle grows to 1.2 for 0.25 s, then goes
            // back to 1.
            float ratioToDecrease = time / timeOfPouring;
            float ratioToIncrease = 1.0f - ratioToDecrease;

            kitchup.transform.localScale = new Vector3(ratioToIncrease, ratioToIncrease, ratioToIncrease);

            time -= 0.5f;
            yield return new WaitForSeconds(0.25f);
            item.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            yield return new WaitForSeconds(0.25f);
            item.transform.localScale = Vector3.one;
            if (time <= 0)
            {
                break;
            }

        }

        LeanTween.move(item, kitchupPlaces[1].transform.position, 0.3f).setOnComplete(() =>
        {
            item.GetComponent<UnityEngine.UI.Image>().sprite = item.GetComponent<Kitchup>().kitchupImages[1];
            item.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            // isFree is false once a pizza is on the plate, which gives PK; an empty plate gives
            // K.
            if (!isFree)
            {
                name = "PK";
            }
            else
            {
                name = "K";
              
            }
            item.GetComponent<Kitchup>().isMoveAble = true;
            isMoveAble = true;

        });
        // This runs as soon as the tween starts, not when it completes.
        kitchup.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
    }

    #region Interface Methods
    public void OnPointerDown(PointerEventData eventData)
    {
        // Unlike Pizza, the pick sound plays only when the plate can move.
        if (isMoveAble)
        {
            SoundManager.instance.itemPickSound(1.0f);
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            transform.SetParent(parent.transform);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        tableManager.pizzaPlateDroped(transform.gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition.y += 30f;
            transform.position = mainCamera.ScreenToWorldPoint(mousePosition);
        }
    }
    #endregion

    public void placeItemOnOriginalPosition()
    {
        LeanTween.move(transform.gameObject, basePosition.transform.position, 0.3f).setOnComplete(() =>
        {
            transform.SetParent(oldParent.transform);
            transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            transform.localScale = Vector3.one;

        });
    }
}
