/*
 * Shows the unlock dialogue for lockable items, spends saved coins on them and restores their
 * state from PlayerPrefs. popInDialogueOfUnlockItem sets okStatus to 1 when the price is
 * affordable or 2 when not. The OK button then either unlocks the item named by selectedItemName
 * or opens the shop. Per-item keys made from the object name plus ItemUnlocked or
 * ItemAvailabletoUnlock carry state between sessions; unlockItemsWhichAreUnlocked reads both, and
 * thingAvailableOfLevel writes the availability key.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockingItemManager : MonoBehaviour
{

    [Header("GameObjects")]
    public GameObject[] objectsToUnlock;
    public GameObject unlockItemDialogue;
    public GameObject[] unlockDialoguePositions;
    public GameObject selectedItemName;
    public GameObject shopDialogue;

    [Header("UI Stuff")]
    public Text priceText;
    public Text totalPriceText;

    [Header("Other Variables")]
    public int okStatus;
    public int totalCoins;
    public int itemPrice;

    // Start is called before the first frame update
    void Start()
    {

    }



    public void popInDialogueOfUnlockItem(int priceOfItem)
    {
        SoundManager.instance.popDownSound(1);
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        Debug.Log(totalCoins + " are total Coins from unlock item");
        itemPrice = priceOfItem;
        totalPriceText.text = totalCoins.ToString();

        if (GameManager.instance.levelNumber == 3)
        {
            if (PlayerPrefs.GetInt("isTutorial1OffLevel3",0) == 0)
            {
                PlayerPrefs.SetInt("isTutorial1OffLevel3",1);
                Tutorial.instance.doOffTutorial();
            }
        }

        // Equal price and coins counts as affordable: 10 coins buy a 10-coin item.
        if (itemPrice <= totalCoins)
        {
            priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. Do you want to unlock this ITem?";
            okStatus = 1;
        }
        else
        {
            priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. You don't have enough coins, do you want to purchase coins?";
            okStatus = 2;
        }

        unlockItemDialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.moveY(unlockItemDialogue, unlockDialoguePositions[0].transform.position.y, 0.3f)
        .setOnComplete(() =>
       {
           // The game pauses only once the dialogue has slid in.
           Time.timeScale = 0;
       });
    }

    public void clickOnOkButton()
    {
        if (okStatus == 1)
        {

            for (int i = 0; i < objectsToUnlock.Length; i++)
            {
                // Items are matched by GameObject name; only the first match is bought and
                // charged, and no match charges nothing.
                if (objectsToUnlock[i].name == selectedItemName.name)
                {
                    bool isPattyLock = checkIfThisIsPattyLock(objectsToUnlock[i]);

                    if (isPattyLock == false)
                    {
                        objectsToUnlock[i].GetComponent<UnlokingItem>().unlockItem();
                    }
                    else
                    {

                        // Any of the four patty tags unlocks every item carrying one of those tags
                        // for a single price.
                        for (int j = 0; j < objectsToUnlock.Length; j++)
                        {
                            if (objectsToUnlock[j].tag == "PB" || objectsToUnlock[j].tag == "ST" || objectsToUnlock[j].tag == "PS" || objectsToUnlock[j].tag == "SP")
                            {
                                objectsToUnlock[j].GetComponent<UnlokingItem>().unlockItem();
                            }
                        }

                    }


                    // Coins are deducted from the total read when the dialogue opened.
                    int coins = totalCoins - itemPrice;
                    PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
                    totalPriceText.text = coins.ToString();
                    break;
                }
            }
        }
        else if (okStatus == 2)
        {
            shopDialogue.GetComponent<Shop>().showCoins();
            shopDialogue.transform.parent.gameObject.SetActive(true);
            LeanTween.move(shopDialogue, unlockDialoguePositions[0].transform.position, 0.3f);
        }

        // Runs for both statuses, so the unlock dialogue slides out while the shop slides in.
        popOutDialogue();

    }

    public bool checkIfThisIsPattyLock(GameObject item)
    {
        if (item.tag == "PB" || item.tag == "ST" || item.tag == "PS" || item.tag == "SP")
        {
            return true;
        }
        return false;
    }

    public void clickOnNotNowButton()
    {
        // Forcing 1 makes popOutDialogue hide the whole panel.
        okStatus = 1;
        popOutDialogue();
    }

    private void popOutDialogue()
    {

        // Time is resumed first; cancelling the tween stops an unfinished slide-in from pausing
        // the game again when it completes.
        Time.timeScale = 1;
        LeanTween.cancel(unlockItemDialogue);

        SoundManager.instance.buttonsSound(1);
        SoundManager.instance.popUpSound(1);

        LeanTween.moveY(unlockItemDialogue, unlockDialoguePositions[1].transform.position.y, 0.3f)
        .setOnComplete(() =>
        {
            // With status 2 the panel parent stays active while the shop is on screen.
            if (okStatus == 1)
            {
                unlockItemDialogue.transform.parent.gameObject.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Restores each item from its saved keys; the unlocked key is checked before the available
    /// one.
    /// </summary>
    public void unlockItemsWhichAreUnlocked()
    {
        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemUnlocked", 0) == 1)
            {
                objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
            }
            else if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemAvailabletoUnlock", 0) == 1)
            {
                // Items whose target has a PattyStove keep their colour and their lock object is
                // left as it is; others are dimmed to 60% alpha and shown.
                if (objectsToUnlock[i].GetComponent<UnlokingItem>().objectToUnlock.GetComponent<PattyStove>() == null)
                {
                    objectsToUnlock[i].GetComponent<UnlokingItem>().objectToUnlock.GetComponent<Image>().color = new Color(1, 1, 1,0.6f);
                    objectsToUnlock[i].SetActive(true);
                }

                objectsToUnlock[i].GetComponent<UnlokingItem>().objectToUnlock.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Marks every item unlocked without charging coins.
    /// </summary>
    public void unlockAllThings()
    {
        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
        }
    }

    public void thingAvailableOfLevel(int[] indexesOfThings)
    {
        for (int i = 0; i < indexesOfThings.Length; i++)
        {
            // Already unlocked items are skipped; each index must be a valid position in
            // objectsToUnlock.
            if (PlayerPrefs.GetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemUnlocked", 0) == 0)
            {
                PlayerPrefs.SetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemAvailabletoUnlock", 1);
                if (objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().objectToUnlock.GetComponent<PattyStove>() == null)
                {
                    objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().objectToUnlock.GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
                }
                objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().objectToUnlock.SetActive(true);
                objectsToUnlock[indexesOfThings[i]].SetActive(true);
            }
        }
    }

    public void startPouring(GameObject objectToUnlock)
    {
        // Forwards the object to GameManager to start the drink fill.
        GameManager.instance.startFillingDrinks(objectToUnlock);
    }

    public void clickOnCrossButtonOfShop()
    {
        SoundManager.instance.buttonsSound(1);
        SoundManager.instance.popUpSound(1);

        // The shop parent is hidden only after it has slid out.
        LeanTween.moveY(shopDialogue, unlockDialoguePositions[1].transform.position.y, 0.3f)
        .setOnComplete(() =>
        {
            shopDialogue.transform.parent.gameObject.SetActive(false);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
