/*
 * Plays the kitchen levels through GameTest's host commands and checks the cooking rules. It
 * covers how a plate's name builds a dish code from its base, sauce and toppings, how sauces cook
 * and burn on stoves, and how pizzas move from dough to oven to placeholder. It also checks what
 * trashing costs, how locks and the shop unlock items for coins, and how the tutorials on levels 1
 * to 3 show their steps. Each test starts with PlayLevel, drives the scene with Run scripts, and
 * reads state back through Find, Script, TextOf and Pref. Checks made after a second PlayLevel
 * rely on values saved earlier in the same test still being set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CookingTests : GameTest
{
    /// <summary>
    /// Tests pair this flag with a totalCoins value so the level opens with exactly that count.
    /// KitchenTests' HUD test sees 250 shown this way, while a profile without it shows 400.
    /// </summary>
    static readonly (string, int) CoinsGiven = (GameConstants.isCoinsGivenToUser, 1);

    /// <summary>
    /// Follows the stove's itemForCooking reference at each call, so calling it again after the
    /// stove is refilled reads the new item's cooking state.
    /// </summary>
    CookingItems Cooking(string stove) => Script<Stove>(stove).itemForCooking.GetComponent<CookingItems>();

    /// <summary>
    /// Locked kitchen items read 0.6 here and unlocked ones read 1 in the lock tests.
    /// </summary>
    float Alpha(string name) => Find(name).GetComponent<Image>().color.a;

    [Fact]
    public void RiceDishCodeFollowsSauceOlivesAndCheese()
    {
        PlayLevel(1);
        // The 2.5-second wait lets the sauce cook before it is dragged onto the plate, whose name
        // then carries the dish code.
        Run("click BoiledRiceTap\nclick RiceSauceTap\nwait 2.5\ndrag RiceStove1 RicePlate1");
        RicePlate plate = Script<RicePlate>("RicePlate1");
        Assert.Equal("RS", plate.name);
        Run("wait 0.5\ndrag Olives RicePlate1");
        Assert.Equal("RSO", plate.name);
        Run("wait 0.5\ndrag Cheese RicePlate1");
        // Cheese dragged after olives still yields RSCO, so the code follows a fixed topping
        // order, not the order of dragging.
        Assert.Equal("RSCO", plate.name);
    }

    [Fact]
    public void EmptiedPlateWithOnlyItsBaseIsNoDish()
    {
        PlayLevel(1);
        // The full plate is trashed, then rice alone is tapped back onto it and offered to
        // Customer1. The rice stays on the plate and the customer's first item stays open, so a
        // bare base is not accepted as a dish.
        Run("wait 5\nclick BoiledRiceTap\nclick RiceSauceTap\nwait 2.5\ndrag RiceStove1 RicePlate1\ndrag RicePlate1 Trash\nwait 1\nclick BoiledRiceTap\ndrag RicePlate1 Customer1\nwait 1");
        Assert.NotNull(Find("RicePlate1/BoiledRice(Clone)"));
        Assert.NotNull(Find("Customer1Item1"));
    }

    [Fact]
    public void PastaDishCodeFollowsSauceTomatoOlivesAndCapsicum()
    {
        // The capsicum key is set so that topping can be dragged on level 2.
        PlayLevel(2, ("CapsicumLockItemUnlocked", 1));
        Run("click PastaTap\nclick PastaSauceTap\nwait 2.5\ndrag PastaStove1 PastaPlate1");
        PastaPlate plate = Script<PastaPlate>("PastaPlate1");
        Assert.Equal("PS", plate.name);
        Run("wait 0.5\ndrag Tomato PastaPlate1");
        Assert.Equal("PST", plate.name);
        Run("wait 0.5\ndrag Olives PastaPlate1");
        Assert.Equal("PSTO", plate.name);
        Run("wait 0.5\ndrag Capsicum PastaPlate1");
        // Tomato, olives and capsicum extend the code step by step: PST, then PSTO, then PSTOC.
        Assert.Equal("PSTOC", plate.name);
    }

    [Fact]
    public void SandwichDishCodeFollowsPattyCheeseAndTomato()
    {
        // With all four sandwich keys set, the bread tap, patty tap, patty stove and sandwich
        // plate can be used on level 4.
        PlayLevel(4, SandwichUnlocked);
        // The 7.5-second wait lets the patty cook. Moving it onto the bread adds a SandwichTop
        // clone and gives the code SP.
        Run("click BreadTap\nclick PattyTap\nwait 7.5\ndrag PattyStove1 SandwichPlate1");
        SandwichPlate plate = Script<SandwichPlate>("SandwichPlate1");
        Assert.NotNull(Find("SandwichPlate1/SandwichTop(Clone)"));
        Assert.Equal("SP", plate.name);
        Run("wait 0.5\ndrag Cheese SandwichPlate1");
        Assert.Equal("SPC", plate.name);
        Run("wait 0.5\ndrag Tomato SandwichPlate1");
        // Cheese, then tomato, give SPC and SPCT.
        Assert.Equal("SPCT", plate.name);
    }

    [Fact]
    public void CoffeeAndJuiceFillAreServedAndFillAgain()
    {
        PlayLevel(4, ("JuicerLockItemUnlocked", 1));
        // After 6 seconds both the coffee and the juicer have filled, which isMoveAble shows.
        Run("wait 6");
        Coffee coffee = Script<Coffee>("Coffee1");
        Juicer juicer = Script<Juicer>("Juicer");
        Assert.True(coffee.isMoveAble);
        Assert.True(juicer.isMoveAble);
        // Each drink clears its customer's second order item and leaves its source unmovable until
        // it refills.
        Run("drag Coffee1 Customer1\nwait 0.5\ndrag Juicer Customer3\nwait 0.5");
        Assert.Null(Find("Customer1Item2"));
        Assert.Null(Find("Customer3Item2"));
        Assert.False(coffee.isMoveAble);
        Assert.False(juicer.isMoveAble);
        // Six seconds later both are movable again and their cup objects exist.
        Run("wait 6");
        Assert.True(coffee.isMoveAble);
        Assert.True(juicer.isMoveAble);
        Assert.NotNull(Find("Coffee1Cup"));
        Assert.NotNull(Find("JuicerCup"));
    }

    [Fact]
    public void PizzaTakesToppingsBakesGetsKetchupAndIsServed()
    {
        PlayLevel(5, ("CapsicumLockItemUnlocked", 1));
        // Four toppings go on the dough with half-second gaps, which makes the dough movable to
        // the oven.
        Run("drag Cheese PizzaDough\nwait 0.5\ndrag Olives PizzaDough\nwait 0.5\ndrag Tomato PizzaDough\nwait 0.5\ndrag Capsicum PizzaDough\nwait 0.5");
        Assert.True(Script<Pizza>("PizzaDough").isMoveAble);
        // After 7.5 seconds in the oven, the baked pizza sits on placeholder 1, named P. The dough
        // object is reset: it is unmovable and has no cheese.
        Run("drag PizzaDough Oven\nwait 7.5");
        PizzaPlaceHolders holder = Script<PizzaPlaceHolders>("PizzaPlaceHolder1");
        Assert.Equal("P", holder.name);
        Assert.NotNull(Find("PizzaPlaceHolder1Pizza"));
        Assert.False(Script<Pizza>("PizzaDough").isMoveAble);
        Assert.Null(Find("PizzaCheese"));
        // After 3.5 seconds the ketchup registers and the code becomes PK.
        Run("drag Ketchup PizzaPlaceHolder1\nwait 3.5");
        Assert.Equal("PK", holder.name);
        // Serving clears Customer2's first item and the placeholder's pizza. Ketchup on the
        // emptied placeholder then registers alone as K.
        Run("drag PizzaPlaceHolder1 Customer2\nwait 0.5");
        Assert.Null(Find("Customer2Item1"));
        Assert.Null(Find("PizzaPlaceHolder1Pizza"));
        Run("drag Ketchup PizzaPlaceHolder1\nwait 3.5");
        Assert.Equal("K", holder.name);
        // The dough accepts cheese again, so a new pizza can start.
        Run("drag Cheese PizzaDough");
        Assert.NotNull(Find("PizzaCheese"));
    }

    [Fact]
    public void BakedPizzaWaitsInTheOvenUntilAPlaceholderIsFree()
    {
        PlayLevel(5, ("CapsicumLockItemUnlocked", 1));
        // One full pizza: four toppings, into the oven, and 7.5 seconds of baking.
        string pizza = "drag Cheese PizzaDough\nwait 0.5\ndrag Olives PizzaDough\nwait 0.5\ndrag Tomato PizzaDough\nwait 0.5\ndrag Capsicum PizzaDough\nwait 0.5\ndrag PizzaDough Oven\nwait 7.5";
        // The first of two pizzas fills placeholder 1; the second stays a child of Oven.
        Run(pizza + "\n" + pizza);
        Assert.NotNull(Find("Oven/PizzaDough"));
        // A third topped dough dragged to the occupied oven stays on PizzaTable with its cheese.
        Run(pizza);
        Assert.NotNull(Find("PizzaTable/PizzaDough/PizzaCheese"));
        // Serving frees placeholder 1, and within half a second the oven's pizza moves there as P.
        // The oven then accepts the table's dough.
        Run("drag PizzaPlaceHolder1 Customer1\nwait 0.5");
        Assert.Null(Find("Oven/PizzaDough"));
        Assert.Equal("P", Script<PizzaPlaceHolders>("PizzaPlaceHolder1").name);
        Assert.NotNull(Find("PizzaPlaceHolder1Pizza"));
        Run("drag PizzaDough Oven\nwait 0.5");
        Assert.NotNull(Find("Oven/PizzaDough"));
    }

    [Fact]
    public void SauceLeftOnItsStoveBurns()
    {
        PlayLevel(3);
        // On level 3 both sauces are cooked after 7.5 seconds and burnt 20 seconds later, 27.5 in
        // all. By then the rice sauce's sprite reads RiceSauceBurnt.
        Run("click RiceSauceTap\nclick PastaSauceTap\nwait 7.5");
        Assert.True(Cooking("RiceStove1").isCooked);
        Assert.True(Cooking("PastaStove1").isCooked);
        Run("wait 20");
        Assert.True(Cooking("RiceStove1").isBurnt);
        Assert.True(Cooking("PastaStove1").isBurnt);
        Assert.Equal("RiceSauceBurnt", Script<Stove>("RiceStove1").itemForCooking.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SauceNeverBurnsOnItsTutorialLevel()
    {
        PlayLevel(1);
        // A level 1 sauce still reads as cooked after 30 seconds, past the 27.5 at which level 3
        // sauces burn.
        Run("click RiceSauceTap\nwait 30");
        Assert.True(Cooking("RiceStove1").isCooked);
        // The cooked sauce moves to the shelf, and a second sauce is cooked and trashed. The shelf
        // stays taken and the stove is free. Trashing costs 10 coins, so a fresh profile's 400
        // drops to 390.
        Run("drag RiceStove1 WaitingShelf1\nclick RiceSauceTap\nwait 2.5\ndrag RiceStove1 Trash\nwait 1");
        Assert.False(Script<WaitingShelf>("WaitingShelf1").isFree);
        Assert.True(Script<Stove>("RiceStove1").isFree);
        Assert.Equal("390", TextOf("CoinsText"));
        // Level 2's pasta sauce also still reads as cooked after 30 seconds.
        PlayLevel(2);
        Run("click PastaSauceTap\nwait 30");
        Assert.True(Cooking("PastaStove1").isCooked);
    }

    [Fact]
    public void SauceMovedToPlateOrShelfStopsItsStovesBurnTimer()
    {
        // The second pasta plate and stove are unlocked so two pasta sauces can cook at once.
        PlayLevel(6, ("PastaPlate2LockItemUnlocked", 1), ("PastaStove2LockItemUnlocked", 1));
        // Two pasta bases, two pasta sauces and one rice sauce start here, and all are cooked
        // after 7.5 seconds.
        Run("click PastaTap\nclick PastaTap\nclick PastaSauceTap\nclick PastaSauceTap\nclick RiceSauceTap\nwait 7.5");
        // Both pasta sauces go onto plates and the rice sauce onto the shelf, freeing all three
        // stoves.
        Run("drag PastaStove1 PastaPlate1\ndrag PastaStove2 PastaPlate2\ndrag RiceStove1 WaitingShelf1");
        // New sauces start on PastaStove1 and RiceStove1. After 21 seconds the moved sauces are
        // unburnt and the new ones are cooked.
        Run("click PastaSauceTap\nclick RiceSauceTap\nwait 21");
        Assert.False(Find("PastaPlate2/PastaSauce(Clone)").GetComponent<CookingItems>().isBurnt);
        Assert.False(Cooking("RiceStove1(Clone)").isBurnt);
        Assert.True(Cooking("PastaStove1").isCooked);
        Assert.True(Cooking("RiceStove1").isCooked);
        // Eight seconds more: the new pasta sauce has sat 29 seconds on its stove and is burnt.
        // The shelf's rice sauce, 29 seconds off its stove, is not.
        Run("wait 8");
        Assert.True(Cooking("PastaStove1").isBurnt);
        Assert.False(Cooking("RiceStove1(Clone)").isBurnt);
    }

    [Fact]
    public void CookedPattyWaitsOnShelfWhileItsStoveCooksAndIsServedFromIt()
    {
        PlayLevel(4, SandwichUnlocked);
        // The cooked patty moves to the shelf and a second patty starts on the freed stove.
        Run("click PattyTap\nwait 7.5\ndrag PattyStove1 WaitingShelf1\nwait 0.5\nclick PattyTap");
        WaitingShelf shelf = Script<WaitingShelf>("WaitingShelf1");
        Assert.False(shelf.isFree);
        Assert.NotNull(Find("PattyStove1/Patty(Clone)"));
        // The shelf's clone goes onto the bread, which makes SP and frees the shelf.
        Run("click BreadTap\ndrag PattyStove1(Clone) SandwichPlate1");
        Assert.Equal("SP", Script<SandwichPlate>("SandwichPlate1").name);
        Assert.True(shelf.isFree);
        // Serving removes the clone and clears Customer1's first item while its second remains.
        Run("wait 0.5\ndrag SandwichPlate1 Customer1\nwait 0.5");
        Assert.Null(Find("PattyStove1(Clone)"));
        Assert.Null(Find("Customer1Item1"));
        Assert.NotNull(Find("Customer1Item2"));
    }

    [Fact]
    public void TrashClearsPlateStoveDrinkAndPizzaPlaceForTenCoinsEach()
    {
        PlayLevel(5);
        // Rice sits on a plate, rice sauce on its stove and ketchup on placeholder 1. The
        // 7.5-second wait also gives Coffee1 time to fill.
        Run("click BoiledRiceTap\nclick RiceSauceTap\ndrag Ketchup PizzaPlaceHolder1\nwait 7.5");
        int coins = Pref(GameConstants.totalCoins);
        // Four trashes at 10 coins each lower the shown coins by 40 from the total read just
        // before.
        Run("drag RicePlate1 Trash\nwait 0.5\ndrag RiceStove1 Trash\nwait 0.5\ndrag Coffee1 Trash\nwait 0.5\ndrag PizzaPlaceHolder1 Trash\nwait 0.5");
        Assert.Equal((coins - 40).ToString(), TextOf("CoinsText"));
        Assert.True(Script<RicePlate>("RicePlate1").isFree);
        Assert.Null(Find("RicePlate1/BoiledRice(Clone)"));
        Assert.True(Script<Stove>("RiceStove1").isFree);
        Assert.Null(Find("RiceStove1/RiceSauce(Clone)"));
        Assert.False(Script<Coffee>("Coffee1").isMoveAble);
        Assert.False(Script<PizzaPlaceHolders>("PizzaPlaceHolder1").isKitchupPlaced);
        Assert.Null(Find("PizzaPlaceHolder1Ketchup"));
    }

    [Fact]
    public void LevelLocksShowAndNotNowClosesAndOkUnlocksForCoins()
    {
        // With 30 coins on level 3, plate 2 is drawn at alpha 0.6, the second rice stove has a
        // lock, and the juicer has none.
        PlayLevel(3, CoinsGiven, (GameConstants.totalCoins, 30));
        Assert.Equal(0.6f, Alpha("RicePlate2"), 3);
        Assert.NotNull(Find("RiceStove2Lock"));
        Assert.Null(Find("JuicerLock"));
        // Not Now closes the dialogue and leaves time running at normal speed.
        Run("click RicePlate2Lock\nwait 1\nclick UnlockNotNowButton\nwait 1");
        Assert.Null(Find("UnlockDialogue"));
        Assert.Equal(1f, Time.timeScale);
        // OK spends all 30 coins, removes the lock and frees plate 2.
        Run("click RicePlate2Lock\nwait 1\nclick UnlockOkButton\nwait 1");
        Assert.Null(Find("RicePlate2Lock"));
        Assert.True(Script<RicePlate>("RicePlate2").isFree);
        Assert.Equal(0, Pref(GameConstants.totalCoins));
        // On level 4 the unlock still holds and plate 2 is opaque, while RiceStove2 is still drawn
        // as locked.
        PlayLevel(4);
        Assert.Null(Find("RicePlate2Lock"));
        Assert.Equal(1f, Alpha("RicePlate2"));
        Assert.Equal(0.6f, Alpha("RiceStove2"), 3);
    }

    [Fact]
    public void OnePattyLockUnlocksTheSandwichGroupForOnePrice()
    {
        // With 100 coins, one unlock removes all four sandwich locks and saves each key. The price
        // of 30 is charged once, leaving 70, and the juicer lock stays.
        PlayLevel(4, CoinsGiven, (GameConstants.totalCoins, 100));
        Run("click SandwichPlateLock\nwait 1\nclick UnlockOkButton\nwait 1");
        foreach (string name in new[] { "BreadTapLock", "PattyTapLock", "PattyStoveLock", "SandwichPlateLock" })
        {
            Assert.Null(Find(name));
            Assert.Equal(1, Pref(name + "ItemUnlocked"));
        }
        Assert.NotNull(Find("JuicerLock"));
        Assert.Equal(70, Pref(GameConstants.totalCoins));
        // The bread and patty taps now fill the sandwich plate and the patty stove.
        Run("click BreadTap\nclick PattyTap");
        Assert.False(Script<SandwichPlate>("SandwichPlate1").isFree);
        Assert.False(Script<Stove>("PattyStove1").isFree);
    }

    [Fact]
    public void UnlockWithoutEnoughCoinsOpensShopWhoseUnlockEverythingUnlocksAll()
    {
        // 20 coins are too few for this lock: OK opens the kitchen shop, keeps the lock and takes
        // no coins.
        PlayLevel(3, CoinsGiven, (GameConstants.totalCoins, 20));
        Run("click RiceStove2Lock\nwait 1\nclick UnlockOkButton\nwait 1");
        Assert.NotNull(Find("KitchenShop"));
        Assert.NotNull(Find("RiceStove2Lock"));
        Assert.Equal(20, Pref(GameConstants.totalCoins));
        Run("click KitchenUnlockEverything");
        // Completes the unlock-everything purchase by calling the shop's PurchaseSuccessful with
        // the matching key.
        Script<Shop>("KitchenShop").PurchaseSuccessful(GameConstants.unlockEverythingKey);
        Run("wait 1");
        // Each lock object is hidden and the item it guards is fully opaque. Capsicum and
        // placeholder 2 become usable, and the unlock-all pref is saved.
        Assert.All(GameManager.instance.unlockingItemManager.objectsToUnlock, l =>
        {
            Assert.False(l.activeSelf);
            Assert.Equal(1f, l.GetComponent<UnlokingItem>().objectToUnlock.GetComponent<Image>().color.a);
        });
        Assert.True(Script<Capcicum>("Capsicum").isMoveAble);
        Assert.True(Script<PizzaPlaceHolders>("PizzaPlaceHolder2").isFree);
        Assert.Equal(1, Pref(GameConstants.isunlockAll));
    }

    /// <summary>
    /// Runs one command at a time and checks for the tutorial hand after each, so a step that shows
    /// up mid-script also fails.
    /// </summary>
    void AssertNoStepWhile(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            Run(line);
            Assert.Null(Find("TutorialHand"));
        }
    }

    void AssertStep(int background, string message)
    {
        // Exactly one of TutorialBG0 to TutorialBG9 may exist, and it must be the expected one:
        // for step 3 the filtered indices must be just {3}.
        Assert.Equal(new[] { background }, Enumerable.Range(0, 10).Where(i => Find("TutorialBG" + i) != null));
        Assert.Equal(message, TextOf("TutorialText"));
        Assert.NotNull(Find("TutorialHand"));
    }

    [Fact]
    public void Level1TutorialWalksThroughEachStepOnce()
    {
        PlayLevel(1);
        // The first step appears after 5 seconds, with the hand placed on BoiledRiceTap.
        Run("wait 5");
        AssertStep(0, "Tap the food to put it on a plate");
        Assert.Equal(Find("BoiledRiceTap").transform.position, Find("TutorialHand").transform.position);
        Run("click BoiledRiceTap\nwait 1.5");
        AssertStep(1, "Tap the sauce to cook it");
        // Tapping the sauce hides the message until the sauce is cooked, and then step 2 appears.
        Run("click RiceSauceTap");
        Assert.Null(Find("TutorialMessage"));
        Run("wait 2.5");
        AssertStep(2, "Drag the cooked sauce onto the plate");
        Run("drag RiceStove1 RicePlate1\nwait 1.5");
        AssertStep(3, "Drag the dish to the customer");
        Run("drag RicePlate1 Customer1\nwait 1.5");
        AssertStep(4, "Tap the coins to collect them");
        // Collecting the coins ends the tutorial. Replaying the same actions shows no step, so
        // each step is shown once.
        Run("wait 1\nclick Customer1Coins");
        Assert.Null(Find("TutorialMessage"));
        PlayLevel(1);
        AssertNoStepWhile("wait 5\nclick BoiledRiceTap\nwait 1.5\nclick RiceSauceTap\nwait 2.5\ndrag RiceStove1 RicePlate1\nwait 1.5\ndrag RicePlate1 Customer1\nwait 3");
    }

    [Fact]
    public void Level2TutorialWalksThroughThePastaStepsOnce()
    {
        // Level 2 uses backgrounds 5 to 8 for its pasta steps, and the replay shows none of them.
        PlayLevel(2);
        Run("wait 5");
        AssertStep(5, "Tap the food to put it on a plate");
        Run("click PastaTap\nwait 1.5");
        AssertStep(6, "Tap the sauce to cook it");
        Run("click PastaSauceTap\nwait 2.5");
        AssertStep(7, "Drag the cooked pasta sauce onto the plate");
        Run("drag PastaStove1 PastaPlate1\nwait 1.5");
        AssertStep(8, "Drag the dish to the customer");
        PlayLevel(2);
        AssertNoStepWhile("wait 5\nclick PastaTap\nwait 1.5\nclick PastaSauceTap\nwait 2.5");
    }

    [Fact]
    public void Level3ShowsTheUnlockStepUntilTheFirstUnlockDialogue()
    {
        // Level 3 shows step 9 with the hand on RicePlate2Lock. Clicking the lock hides the step,
        // and after Not Now a replay no longer shows it.
        PlayLevel(3);
        Run("wait 5");
        AssertStep(9, "Tap a lock to unlock more kitchen items");
        Assert.Equal(Find("RicePlate2Lock").transform.position, Find("TutorialHand").transform.position);
        Run("click RicePlate2Lock");
        Assert.Null(Find("TutorialMessage"));
        Run("wait 1\nclick UnlockNotNowButton");
        PlayLevel(3);
        AssertNoStepWhile("wait 5");
    }
}
