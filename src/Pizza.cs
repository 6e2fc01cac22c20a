/*
 * Draggable pizza base that collects toppings and can only be moved once every topping slot is
 * filled. addToppingOnPizza maps the dropped item's component type to a slot: cheese 0, olives 1,
 * tomato 2, capsicum 3. It then shows the matching topping object and marks the slot. The pointer
 * handlers drag the pizza with an upward offset and report every release to
 * TableManager.pizzaDroped; placeItemOnOriginalPosition tweens it back to its base.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Pizza : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
{
    [Header("Managers")]
    public TableManager tableManager;

    [Header("Variables")]
    public bool isMoveAble;
    public bool isObjectTriggered;
    public bool[] isToppingAdd;

    [Header("GameObjects")]
    public GameObject[] toppingObjects;
    public GameObject parent;
    public GameObject oldParent;
    public GameObject basePosition;


    [Header("UI Stuff")]
    public Sprite dragPizzaImage;
    public Sprite simpleDough;

    [Header("Camera")]
    public Camera mainCamera;
    
    /// <summary>
    /// Any collider entering sets the flag, whatever its type.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        isObjectTriggered = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isObjectTriggered = false;
    }

    public void addToppingOnPizza(GameObject item)
    {
        // A topping that is already added is ignored, so dropping a second cheese does nothing.
        if(item.GetComponent<Cheese>()!=null && !isToppingAdd[0])
        {
            toppingObjects[0].SetActive(true);
            doNecessaryThingsOnTopping(item, 0);
           
        }
        else if (item.GetComponent<Olives>() != null && !isToppingAdd[1])
        {
            toppingObjects[1].SetActive(true);
            doNecessaryThingsOnTopping(item, 1);
           
        }
        else if (item.GetComponent<Tomato>() != null && !isToppingAdd[2])
        {
            toppingObjects[2].SetActive(true);
            doNecessaryThingsOnTopping(item, 2);
            
        }
        else if (item.GetComponent<Capcicum>() != null && !isToppingAdd[3])
        {
            toppingObjects[3].SetActive(true);
            doNecessaryThingsOnTopping(item, 3);
          
        }
    }

    void doNecessaryThingsOnTopping(GameObject item, int number)
    {
        SoundManager.instance.itemPlacedSound(1.0f);

        isToppingAdd[number] = true;
        // The dropped item is made transparent, not destroyed; the visible topping is the pizza's
        // own toppingObjects entry.
        item.GetComponent<Image>().color = new Color(1, 1, 1, 0);

        // Returns at the first unset flag, so isMoveAble becomes true only when every entry of
        // isToppingAdd is true.
        for (int loopVariable = 0;loopVariable < isToppingAdd.Length;loopVariable++)
        {
            if (isToppingAdd[loopVariable] == false)
            {
                isMoveAble = false;
                return;
            }
        }
        isMoveAble = true;
    }

    #region Interface Methods
    public void OnPointerDown(PointerEventData eventData)
    {
        // The pick sound plays even when the pizza cannot move, and OnPointerUp reports the
        // release either way.
        SoundManager.instance.itemPickSound(1.0f);

        if (isMoveAble)
        {
            transform.GetComponent<Image>().sprite = dragPizzaImage;
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            transform.SetParent(parent.transform);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        tableManager.pizzaDroped(transform.gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            Vector3 mousePosition = Input.mousePosition;
            // The 30-pixel upward offset keeps the pizza visible above the pointer while dragging.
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
            transform.GetComponent<Image>().sprite = simpleDough;
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            transform.localScale = Vector3.one;

        });
    }
}
