/*
 * Runs a kitchen level: Start reads the selected level's settings from PlayerPrefs, sets up
 * unlocked items and music and shows the target screen, and startGame starts the clock and sends
 * one customer to each customer slot. Each customer that leaves frees its slot for the next order
 * until all have been sent, and the level ends when every customer has left or the clock runs out,
 * with stars from served against target customers. Drops of draggable items arrive in ItemDroped,
 * which hands the item to the plate, shelf, trash, oven or customer checks according to its
 * component.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kitchen game flow: reads the chosen level, sends customers with orders from GameData, routes every
/// drop to the managers and ends the level.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [Header("Managers")]
    public UiManagerGamePlayScript uiManager;
    public PlateManager plateManager;
    public StoveManager stoveManager;
    public CustomerManager customerManager;
    public WaitingShelfManager waitingShelfManager;
    public UnlockingItemManager unlockingItemManager;
    public CoffeeManager coffeeManager;
    public GameComplete gameComplete;
    public Trash trash;

    [Header("GameObjects")]
    public Oven[] ovens;
    public PizzaPlaceHolders[] pizzaPlaceHolders;
    public Pizza pizzaDough;
    public GameObject[] environmentEffects;
    public GameObject rateDialogue;

    [Header("Level")]
    public int levelNumber;
    public int levelTime;
    public int totalCustomersOfLevel;
    public int targetCustomers;
    public int serveCustomers;
    public int numberForGiveData;
    public int customersSent;
    public int customersLeft;
    public bool isTimeOut;

    [Header("Trigger Counters")]
    public int plateTriggerCounter;
    public int juiceCoffeeTriggerCounter;
    public int pizzaPlaceHolderTriggerCounter;
    public int stoveTriggerCounter;
    public int toppingTriggerCounter;

    void Awake()
    {
        // The last GameManager to wake becomes the shared instance.
        instance = this;
    }

    void Start()
    {
        // Level stores the selected level zero-based; stars and unlocks use it one-based.
        levelNumber = PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, 0) + 1;
        levelTime = PlayerPrefs.GetInt(GameConstants.selectedLevelTime, 0);
        totalCustomersOfLevel = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers, 0);
        targetCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers, 0);
        numberForGiveData = PlayerPrefs.GetInt(GameConstants.numberForGiveDataToGP, 0);
        // The stored effect number indexes environmentEffects directly and must lie within it.
        environmentEffects[PlayerPrefs.GetInt(GameConstants.envoinmentEffectNumber, 0)].SetActive(true);

        uiManager.setLevelNumberText(levelNumber);
        uiManager.setTotalCustomerText(totalCustomersOfLevel);

        unlockingItemManager.unlockItemsWhichAreUnlocked();
        // The count and each index are read from keys ending in numbers: for level 3, index 1
        // comes from levelNumberItemUnlockIndex followed by "31"; a missing count gives an empty
        // array.
        int[] indexes = new int[PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlock + levelNumber, 0)];
        for (int i = 0; i < indexes.Length; i++)
        {
            indexes[i] = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i, 0);
        }
        // Items unlocked before are set first, then the level's own items, and an unlock-all
        // purchase comes last over both.
        unlockingItemManager.thingAvailableOfLevel(indexes);
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 1)
        {
            unlockingItemManager.unlockAllThings();
        }

        // Random.Range with int bounds excludes the upper one, so any track of gamePlayMusic can
        // play.
        SoundManager.instance.changeTrack(SoundManager.instance.gamePlayMusic[Random.Range(0, SoundManager.instance.gamePlayMusic.Length)]);
        uiManager.showTargetScreen();
    }

    public void startGame()
    {
        uiManager.startTimeOfLevel(levelTime);
        coffeeManager.fillCups();
        // Each slot gets one call; when the level has fewer customers than slots, the later calls
        // send nobody.
        for (int i = 0; i < customerManager.customers.Length; i++)
        {
            sendNextCustomer(i);
        }

        if (levelNumber == 3 && PlayerPrefs.GetInt("isTutorial1OffLevel3", 0) == 0)
        {
            runTapTutorial(10, 5, 9, 0);
        }
    }

    /// <summary>
    /// Orders are taken from the level's set in turn, so a set shorter than the level starts over.
    /// </summary>
    void sendNextCustomer(int customerNumber)
    {
        // Sends nothing once every customer of the level has been sent or time is out, so a freed
        // slot then stays empty.
        if (customersSent < totalCustomersOfLevel && !isTimeOut)
        {
            // numberForGiveData, read in Start, chooses which set of OrderData is used.
            JsonData orders = OrderData.instance.jsonObject[numberForGiveData];
            // With 4 orders in the set and 6 customers, customers 0 to 5 get orders 0, 1, 2, 3, 0,
            // 1.
            customerManager.sendCustomers(customerNumber, orders[customersSent % orders.Count]);
            customersSent++;
        }
    }

    public void customerServedSendNextIfAvailable(int customerNumber)
    {
        // customersLeft counts every customer that leaves, served or not, and is what ends the
        // level; serveCustomers counts only the served ones for stars.
        customersLeft++;
        if (isTimeOut)
        {
            return;
        }

        sendNextCustomer(customerNumber);
        // The last customer's coins are added right after this call, so the end waits a moment.
        if (customersLeft >= totalCustomersOfLevel)
        {
            // Stopping the clock here keeps the countdown from also ending the level.
            uiManager.stopTime();
            StartCoroutine(endLevel(1));
        }
    }

    public void timesUpSendNextCustomer(int customerNumber)
    {
        // Leaving at time-out counts the same as being served for sending the next customer and
        // ending the level.
        customerServedSendNextIfAvailable(customerNumber);
    }

    public void timeOverDoGameComplete()
    {
        // Set before the customers are sent back, so any leaving reported after this sends no one
        // new and the served path returns before its own end check.
        isTimeOut = true;
        customerManager.sendAllCustomersBackTimesUp();
        StartCoroutine(endLevel(2));
    }

    IEnumerator endLevel(float wait)
    {
        yield return new WaitForSeconds(wait);

        // With a target of 5 and 8 customers, 4 served fails, 5 gives one star, 6 or 7 two and 8
        // three; when the target equals the total, reaching it gives three.
        if (serveCustomers >= targetCustomers)
        {
            int stars = 1;
            if (serveCustomers >= totalCustomersOfLevel)
            {
                stars = 3;
            }
            else if (serveCustomers > targetCustomers)
            {
                stars = 2;
            }
            gameComplete.levelCompleted(stars, uiManager.getEarnedCoins(), uiManager.getTip());
            gameComplete.callRatingDialogue();
        }
        else
        {
            gameComplete.levelFailed(uiManager.getEarnedCoins(), uiManager.getTip());
        }
    }

    public void callRateDialogue()
    {
        rateDialogue.SetActive(true);
    }

    public void updateUI()
    {
        // Counts served customers for the stars, apart from customersLeft.
        serveCustomers++;
        uiManager.updateCustomerCounter();
    }

    public void addCoins(int coins, int tip)
    {
        uiManager.addCoins(coins, tip);
        // The score grows by coins and tip together, so 20 coins and a tip of 5 add 25.
        uiManager.addScore(coins + tip);
    }

    public void subtractCoins(int coins)
    {
        uiManager.subtractCoins(coins);
    }

    public void assignTappingItemToPlate(GameObject food)
    {
        plateManager.fillPlateWhichIsFree(food);

        // The sauce steps follow once the rice or pasta is on its plate.
        if (levelNumber == 1 && PlayerPrefs.GetInt("isBG0Level1Active", 0) == 1 && PlayerPrefs.GetInt("isBG1Level1Active", 0) == 0)
        {
            Tutorial.instance.doOffTutorial();
            runTapTutorial(1, 1, 1, 1);
        }
        else if (levelNumber == 2 && PlayerPrefs.GetInt("isBG5Level2Active", 0) == 1 && PlayerPrefs.GetInt("isBG6Level2Active", 0) == 0)
        {
            Tutorial.instance.doOffTutorial();
            runTapTutorial(7, 1, 6, 1);
        }
    }

    public void assignTappingItemToStove(GameObject food)
    {
        stoveManager.fillStoveWhichIsFree(food);

        // The sauce tap step is done; the drag step starts once the sauce is cooked.
        if ((levelNumber == 1 && PlayerPrefs.GetInt("isBG2Level1Active", 0) == 0) || (levelNumber == 2 && PlayerPrefs.GetInt("isBG7Level2Active", 0) == 0))
        {
            Tutorial.instance.doOffTutorial();
        }
    }

    /// <summary>
    /// Every drop comes here; the managers' checks set the trigger counters that decide the next check.
    /// An item that could not be moved stays where it is.
    /// </summary>
    public void ItemDroped(GameObject item)
    {
        // Branches are tried in this order and the first whose component is present and movable
        // handles the drop; if none does, nothing happens to the item.
        if (item.GetComponent<VegitableForTopping>() != null && item.GetComponent<VegitableForTopping>().isMoveAble)
        {
            // Each counter is cleared before its check so a value left from an earlier drop is not
            // read.
            toppingTriggerCounter = 0;
            plateManager.toppingOnPlateIfAllowed(item);
            // After the plate check, a count of 1 while the current dough is touched adds the
            // topping to that dough.
            if (toppingTriggerCounter == 1 && pizzaDough.isObjectTriggered)
            {
                pizzaDough.addToppingOnPizza(item);
            }
            // The topping returns to its base whether or not it was used.
            item.GetComponent<VegitableForTopping>().placeItemOnOriginalPosition();
        }
        else if (item.GetComponent<Stove>() != null && item.GetComponent<Stove>().isMoveAble)
        {
            Stove stove = item.GetComponent<Stove>();
            bool isUsedUp = false;
            // An emptied stove stays movable; only one holding a cooked or burnt item is checked.
            if (!stove.isFree)
            {
                stoveTriggerCounter = 0;
                plateManager.isStoveTriggerPlate(item);
                // A counter still 0 after the plate check counts as used up; 1 offers the item to
                // the waiting shelf and 3 to the trash, after which only a counter of 1 counts as
                // used up.
                isUsedUp = stoveTriggerCounter == 0;
                if (stoveTriggerCounter == 1)
                {
                    waitingShelfManager.assignItemToWaitingShelfIfTriggerd(item);
                }
                if (stoveTriggerCounter == 3)
                {
                    trash.trashObjectIfTrashTriggerd(item);
                    isUsedUp = stoveTriggerCounter == 1;
                }
            }
            // A shelf copy that went onto a plate or into the trash is destroyed.
            if (!(isUsedUp && stove.isReserved))
            {
                stove.placeItemOnOriginalPosition();
            }
        }
        else if (item.GetComponent<Plate>() != null && item.GetComponent<Plate>().isMovable)
        {
            plateTriggerCounter = 0;
            trash.trashObjectIfTrashTriggerd(item);
            // A plate is offered to customers only if the trash check left the counter at 1 and
            // the plate holds something.
            if (plateTriggerCounter == 1 && !item.GetComponent<Plate>().isFree)
            {
                customerManager.checkIfPlateThrowOnCustomer(item);
            }
            item.GetComponent<Plate>().placeItemOnOriginalPosition();
        }
        else if (item.GetComponent<JuiceAndCoffee>() != null && item.GetComponent<JuiceAndCoffee>().isMoveAble)
        {
            juiceCoffeeTriggerCounter = 0;
            trash.trashObjectIfTrashTriggerd(item);
            if (juiceCoffeeTriggerCounter == 1)
            {
                customerManager.checkIfCoffeeOrDrinkThrowOnCustomer(item);
            }
            // A drink emptied on the way is refilled when it is back at its base.
            item.GetComponent<JuiceAndCoffee>().placeItemOnOriginalPosition();
        }
        else if (item.GetComponent<PizzaPlaceHolders>() != null && item.GetComponent<PizzaPlaceHolders>().isMoveAble)
        {
            PizzaPlaceHolders placeHolder = item.GetComponent<PizzaPlaceHolders>();
            pizzaPlaceHolderTriggerCounter = 0;
            trash.trashObjectIfTrashTriggerd(item);
            // A placeholder with a pizza or just ketchup on it may be offered to a customer.
            if (pizzaPlaceHolderTriggerCounter == 1 && (!placeHolder.isFree || placeHolder.isKitchupPlaced))
            {
                customerManager.checkIfPizzaThrowOnCustomer(item);
            }
            placeHolder.placeItemOnOriginalPosition();
        }
        else if (item.GetComponent<Pizza>() != null && item.GetComponent<Pizza>().isMoveAble)
        {
            pizzaDroped(item.GetComponent<Pizza>());
        }
        else if (item.GetComponent<Kitchup>() != null && item.GetComponent<Kitchup>().isMoveAble)
        {
            for (int i = 0; i < pizzaPlaceHolders.Length; i++)
            {
                // The first touched, movable placeholder without ketchup takes it, and the return
                // keeps the ketchup from going back to its base.
                if (pizzaPlaceHolders[i].isObjectTriggered && pizzaPlaceHolders[i].isMoveAble && !pizzaPlaceHolders[i].isKitchupPlaced)
                {
                    pizzaPlaceHolders[i].placeKitchup(item);
                    return;
                }
            }
            item.GetComponent<Kitchup>().placeItemOnOriginalPosition();
        }
    }

    /// <summary>
    /// A dough with all toppings goes into a touched free oven, and a fresh dough takes its place.
    /// </summary>
    void pizzaDroped(Pizza pizza)
    {
        for (int i = 0; i < ovens.Length; i++)
        {
            // An oven whose baked pizza still waits for a free placeholder takes no new dough.
            if (ovens[i].isFree && ovens[i].isObjectTriggered && ovens[i].pizzaInOven == null)
            {
                // The copy starts at the dough's base under its old parent; its name is reset
                // because Instantiate adds "(Clone)".
                GameObject fresh = Instantiate(pizza.gameObject, pizza.basePosition.transform.position, Quaternion.identity);
                fresh.name = pizza.gameObject.name;
                fresh.transform.SetParent(pizza.oldParent.transform);
                fresh.transform.localScale = Vector3.one;
                fresh.GetComponent<Image>().sprite = pizza.simpleDough;
                // From here pizzaDough is the fresh copy, so later topping drops go to it while
                // the dropped dough bakes.
                pizzaDough = fresh.GetComponent<Pizza>();
                pizzaDough.isMoveAble = false;
                pizzaDough.isObjectTriggered = false;
                // The copy would otherwise carry the toppings of the dough it was made from.
                for (int j = 0; j < pizzaDough.toppingObjects.Length; j++)
                {
                    pizzaDough.toppingObjects[j].SetActive(false);
                    pizzaDough.isToppingAdd[j] = false;
                }

                pizza.isMoveAble = false;
                ovens[i].putPizzaInOven(pizza.gameObject);
                return;
            }
        }
        // With no oven free and touched, the dough goes back to its base.
        pizza.placeItemOnOriginalPosition();
    }

    public void placePizzaOnPlaceHolder(GameObject pizza)
    {
        for (int i = 0; i < pizzaPlaceHolders.Length; i++)
        {
            // The first free placeholder takes the pizza; with none free the call does nothing.
            if (pizzaPlaceHolders[i].isFree)
            {
                pizzaPlaceHolders[i].placePizza(pizza);
                return;
            }
        }
    }

    /// <summary>
    /// A baked pizza that found no free placeholder waits in its oven for the next one freed.
    /// </summary>
    public void placeHolderForPizzaFree()
    {
        for (int i = 0; i < ovens.Length; i++)
        {
            // Only the first oven found free with a pizza still in it is emptied per call.
            if (ovens[i].isFree && ovens[i].pizzaInOven != null)
            {
                placePizzaOnPlaceHolder(ovens[i].pizzaInOven);
                return;
            }
        }
    }

    public void freeWaitingShelf(int number)
    {
        waitingShelfManager.freeWaitingShelf(number);
    }

    public void startFillingDrinks(GameObject drink)
    {
        drink.GetComponent<JuiceAndCoffee>().startFillingDrinks();
    }

    public void unlockAllItems()
    {
        unlockingItemManager.unlockAllThings();
    }

    public void runTapTutorial(int positionNumber, int messageNumber, int backgroundNumber, float waitTime)
    {
        Tutorial.instance.runTapTutorial(positionNumber, messageNumber, backgroundNumber, waitTime);
    }

    public void runDragTutorial(int fromPositionNumber, int toPositionNumber, int messageNumber, int backgroundNumber, float waitTime)
    {
        Tutorial.instance.runDragTutorial(fromPositionNumber, toPositionNumber, messageNumber, backgroundNumber, waitTime);
    }
}
