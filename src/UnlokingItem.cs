/*
 * Drives a lock button that unlocks one kitchen item. Clicking the lock registers it on the
 * UnlockingItemManager and asks that manager to show a purchase dialogue with the price. Unlocking
 * goes through commonThings, which picks what to enable from the price, shows the target and hides
 * the lock. unlockItem runs only once per object name, saving a PlayerPrefs flag and playing a
 * scale pulse with particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlokingItem : MonoBehaviour
{
	[Header ("Manager")]
	public UnlockingItemManager unlockingItemManager;

	[Header ("GameObjects")]
	public GameObject objectToUnlock;
	public GameObject objectNecessaryForRunScript;
	public GameObject particles;

	[Header ("Other Variables")]
	public int itemOfPrice;
	public int numberAssignToGamePlayForLoadOrder;

	void Start ()
	{
		transform.GetComponent<Button> ().onClick.AddListener (clickOnLockToUnlockItem);
	}

	public void unlockItem ()
	{
		// The key is the GameObject's name plus ItemUnlocked, so two locks with the same name
		// share one flag.
		if (PlayerPrefs.GetInt (transform.name + "ItemUnlocked", 0) == 0) {
			commonThings ();
			// Particles are switched off, moved onto the item, then switched back on after the
			// first scale step, so they restart at the item.
			particles.SetActive (false);
			SoundManager.instance.itemUnlockSound (1);
			PlayerPrefs.SetInt (transform.name + "ItemUnlocked", 1);
			particles.transform.position = objectToUnlock.transform.position;
			// Grows to 1.2 over 0.3, then shrinks back to 1 over another 0.3.
			LeanTween.scale (objectToUnlock, new Vector3 (1.2f, 1.2f, 1.2f), 0.3f).setOnComplete (() => {
				LeanTween.scale (objectToUnlock, Vector3.one, 0.3f);
				particles.SetActive (true);
			});
		}
	}

	public void clickOnLockToUnlockItem ()
	{
		SoundManager.instance.buttonsSound(1);
		unlockingItemManager.selectedItemName = transform.gameObject;
		unlockingItemManager.popInDialogueOfUnlockItem (itemOfPrice);
	}

	public void itemHasBeenUnlocked ()
	{
		commonThings ();
	}

	public void commonThings ()
	{
		// The price selects the item type: 30 plate, 40 stove, 70 tap item, 50 topping vegetable,
		// 60 pouring, 80 pizza holder; any other price only activates the target and hides the
		// lock.
		if (itemOfPrice == 30) {
			objectToUnlock.GetComponent<Plate> ().isFree = true;
			objectToUnlock.GetComponent<Plate> ().isMovable = true;
			objectToUnlock.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} else if (itemOfPrice == 40) {
			objectToUnlock.GetComponent<Stove> ().isFree = true;
			objectToUnlock.GetComponent<Stove> ().isMoveAble = true;
			// Stoves with a PattyStove component keep their current image colour.
			if(objectToUnlock.GetComponent<PattyStove>()==null)
			objectToUnlock.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} else if (itemOfPrice == 70) {
			objectNecessaryForRunScript.GetComponent<Tapping> ().canTapOnItem = true;
			objectToUnlock.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} else if (itemOfPrice == 50) {
			objectNecessaryForRunScript.GetComponent<VegitableForTopping> ().isMoveAble = true;
			objectToUnlock.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} else if (itemOfPrice == 60) {
			objectToUnlock.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			objectNecessaryForRunScript.GetComponent<Image> ().raycastTarget = true;
			unlockingItemManager.startPouring (objectNecessaryForRunScript);
		} else if (itemOfPrice == 80) {
			objectToUnlock.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			objectToUnlock.GetComponent<PizzaPlaceHolders> ().isFree = true;
			objectToUnlock.GetComponent<PizzaPlaceHolders> ().isMoveAble = true;
		}
		objectToUnlock.SetActive (true);
		// The lock hides itself last, after the target is active.
		transform.gameObject.SetActive (false);
	}

	void Update ()
	{
	}
}
