using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tap source on the table. Each allowed tap clones the template at this position and hands the
/// clone to the table manager.
/// </summary>
public class Tapping : MonoBehaviour
{
    [Header("GameObject")]
    public GameObject baseObjectForClone;

    [Header("Managers")]
    public TableManager tableManager;

    //sometimes player touch stuff with curve around table look so restrict him using this boolean.
    public bool canTapOnItem;

    public void TapOnItem()
    {
        // While canTapOnItem is false, taps do nothing.
        if(canTapOnItem)
        {
            //check for boiled items
            if (baseObjectForClone.GetComponent<BoiledItems>() != null)
            {
                //spawn object at clicked position
                GameObject clone = Instantiate(baseObjectForClone, transform.position, Quaternion.identity);
                // BoiledItems is checked first, so a template with both components goes to plates.
                // Boiled clones show cloneFoodImage, cooking clones show rawImage.
                clone.GetComponent<Image>().sprite = clone.GetComponent<BoiledItems>().cloneFoodImage;
                clone.GetComponent<Image>().SetNativeSize();

                //track clone in manager
                tableManager.assignFoodToPlates(clone);
            }

            //check for cooking items
            else if (baseObjectForClone.GetComponent<CookingItems>() != null)
            {
                //spawn object at clicked position
                GameObject clone = Instantiate(baseObjectForClone, transform.position, Quaternion.identity);
                clone.GetComponent<Image>().sprite = clone.GetComponent<CookingItems>().rawImage;
                clone.GetComponent<Image>().SetNativeSize();

                //track clone in manager
                tableManager.assignFoodToStove(clone);
            }
        }
    }


}
