/*
 * Builds the kitchen scene and wires every gameplay component to its managers, items, sprites and
 * marks. Build first makes the camera, the manager object and the HUD, then the Kitchen, DragLayer
 * and Templates roots, and keeps those roots, the camera and the TableManager in static fields
 * that the builder methods below read, so they work only after that opening part has run. It then
 * lays out seats, shelves, plates, stoves, taps, toppings, drinks, the pizza station, oven and
 * trash, and builds one lock button per lockable item. It finishes with the unlock and shop
 * dialogue, the game-over dialogues, the tutorial and the environment effects, and locked items
 * are built with their interaction flags off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    // Scene 1: the kitchen. Things with colliders lie on a 200 px grid so that none overlap at rest:
    // customers y 1000, shelves y 800, plates and pizza places y 600, stoves and oven y 400,
    // taps y 200, toppings, drinks and trash y 0.
    public static class Scene1
    {
        /// <summary>
        /// Assigned at the start of Build and read by the builder methods below; each Build call
        /// replaces them.
        /// </summary>
        static GameObject kitchen, dragLayer, templates;
        static Camera camera;
        static TableManager table;

        public static void Build()
        {
            // The camera must exist before any Drag or Drink call, since those copy it into
            // mainCamera.
            camera = Obj("MainCamera", null, 960, 540).AddComponent<Camera>();
            GameObject managers = Obj("GameManager", null, 0, 0);
            GameManager game = managers.AddComponent<GameManager>();
            Obj("OrderData", null, 0, 0).AddComponent<OrderData>();
            // TableManager sits on the manager object but is not assigned to a GameManager field
            // here; draggables, taps and drinks get it through the static table field.
            table = managers.AddComponent<TableManager>();
            PlateManager plates = game.plateManager = managers.AddComponent<PlateManager>();
            StoveManager stoves = game.stoveManager = managers.AddComponent<StoveManager>();
            CustomerManager customers = game.customerManager = managers.AddComponent<CustomerManager>();
            WaitingShelfManager shelves = game.waitingShelfManager = managers.AddComponent<WaitingShelfManager>();
            UnlockingItemManager unlocking = game.unlockingItemManager = managers.AddComponent<UnlockingItemManager>();
            CoffeeManager coffee = game.coffeeManager = managers.AddComponent<CoffeeManager>();
            CoinsAnimationManager coins = managers.AddComponent<CoinsAnimationManager>();
            GameComplete complete = game.gameComplete = managers.AddComponent<GameComplete>();
            // The same pair goes, shown first, to the HUD's target screen and the unlock dialogue,
            // while GameOver keeps only the shown one as newPosition.
            GameObject shown = Mark("ScreenShown", 960, 540), hidden = Mark("ScreenHidden", 960, 2000);
            game.uiManager = Hud(shown, hidden);

            kitchen = Obj("Kitchen", null, 0, 0);
            dragLayer = Obj("DragLayer", null, 0, 0);
            templates = Obj("Templates", null, 0, 0, false);

            // Customers walk from the door, left of the first seat, to the exit beyond the last
            // one.
            GameObject door = Mark("CustomerDoor", -200, 1000), exit = Mark("CustomerExit", 2200, 1000);
            customers.customers = new Customer[3];
            coins.coinsAnimation = new CoinsAnimation[3];
            // Seats sit at x 600, 1000 and 1400; each seat's coins share its x at y 900, and index
            // i of coinsAnimation belongs to customer i.
            for (int i = 0; i < 3; i++)
            {
                customers.customers[i] = Seat(i, 600 + 400 * i, door, exit, customers);
                customers.customers[i].coins = SeatCoins(i, 600 + 400 * i, coins);
                coins.coinsAnimation[i] = customers.customers[i].coins.GetComponent<CoinsAnimation>();
            }
            shelves.waitingShelf = new WaitingShelf[3];
            for (int i = 0; i < 3; i++)
            {
                // Shelf i shares seat i's x one row down at y 800, starts free and is numbered by
                // its index.
                GameObject o = Img("WaitingShelf" + (i + 1), kitchen, 600 + 400 * i, 800, true, "Shelf").gameObject;
                Solid(o, false);
                WaitingShelf shelf = shelves.waitingShelf[i] = o.AddComponent<WaitingShelf>();
                shelf.isFree = true;
                shelf.placeNumber = i;
            }

            // Item sprites per plate slot, in the order of the plate's positionNumber.
            string[] rice = { "RiceOnPlate", "RiceSauceOnPlate", "OlivesOnRice", "CheeseOnRice" };
            string[] pasta = { "PastaOnPlate", "PastaSauceOnPlate", "TomatoOnPasta", "OlivesOnPasta", "CapsicumOnPasta", "PastaGarnish" };
            string[] sandwich = { "BreadOnPlate", "TomatoOnBread", "CheeseOnBread", "PattyOnBread", "BreadTop" };
            // Plate x runs from 200 to 1000 in steps of 200 along y 600; in each rice and pasta
            // pair the second plate is the locked one, as is the only sandwich plate.
            plates.ricePlate = new[] { Plate<RicePlate>("RicePlate1", 200, false, 3, rice, plates), Plate<RicePlate>("RicePlate2", 400, true, 3, rice, plates) };
            plates.pastaPlate = new[] { Plate<PastaPlate>("PastaPlate1", 600, false, 4, pasta, plates), Plate<PastaPlate>("PastaPlate2", 800, true, 4, pasta, plates) };
            SandwichPlate sandwichPlate = Plate<SandwichPlate>("SandwichPlate1", 1000, true, 3, sandwich, plates);
            // The sandwich top is a separate object under the inactive Templates root, not a child
            // of the plate.
            sandwichPlate.top = Img("SandwichTop", templates, 0, 0, false, "BreadTop").gameObject;
            sandwichPlate.topImage = new Sprite("BreadTop");
            plates.sandWichPlate = new[] { sandwichPlate };

            // Stoves repeat the plate x pattern one row down at y 400: second rice and pasta
            // stoves locked, and the single patty stove locked.
            stoves.riceSauceStove = new[] { RiceStove("RiceStove1", 200, false, stoves), RiceStove("RiceStove2", 400, true, stoves) };
            stoves.pastaSauceStove = new[] { PastaStove("PastaStove1", 600, false, stoves), PastaStove("PastaStove2", 800, true, stoves) };
            // The patty stove uses the plain Stove builder with its pan shown; rice stoves add a
            // lid, while pasta stoves start with their Sauce image not shown.
            stoves.pattyStove = new[] { Stove<PattyStove>("PattyStove1", 1000, true, stoves, "Pan", true) };

            // Each tap owns a template object under Templates and stands at y 200; the bread and
            // patty taps at x 1000 and 1200 start locked.
            Tapping riceTap = Tap("BoiledRiceTap", 200, false, Boiled<BoiledRice>("BoiledRice"));
            Tapping sauceTap = Tap("RiceSauceTap", 400, false, Cooking<RiceSauce>("RiceSauce"));
            Tapping pastaTap = Tap("PastaTap", 600, false, Boiled<Pasta>("Pasta"));
            Tapping pastaSauceTap = Tap("PastaSauceTap", 800, false, Cooking<PastaSauce>("PastaSauce"));
            Tapping breadTap = Tap("BreadTap", 1000, true, Boiled<Bread>("Bread"));
            Tapping pattyTap = Tap("PattyTap", 1200, true, Cooking<Patty>("Patty"));

            // Toppings line y 0 from x 200 to 800; only capsicum starts locked, and it is kept for
            // its lock entry.
            Topping<Olives>("Olives", 200, false);
            Topping<Cheese>("Cheese", 400, false);
            Topping<Tomato>("Tomato", 600, false);
            Capcicum capsicum = Topping<Capcicum>("Capsicum", 800, true);
            // Coffee at x 1000 is free and the juicer at 1200 locked, which leaves x 1600 on that
            // row for the trash.
            coffee.coffee = new[] { Drink<Coffee>("Coffee1", 1000, false, "C") };
            Juicer juicer = Drink<Juicer>("Juicer", 1200, true, "D");
            // The fruit animation sits on a child above the juicer; the machine image at its
            // centre is what the juicer lock targets.
            juicer.fruitsAnimation = Img("JuicerFruits", juicer.gameObject, 0, 60, true, "Fruits").gameObject.AddComponent<Animator>();
            GameObject juicerMachine = Img("JuicerMachine", juicer.gameObject, 0, 0, false).gameObject;

            // The dough's own table comes before the oven, so that "PizzaDough" finds the fresh
            // table dough first while the last one bakes.
            GameObject doughTable = Obj("PizzaTable", kitchen, 0, 0);
            // The dough shares the y 400 row with the stoves and sits just left of the oven at
            // 1400.
            GameObject dough = Img("PizzaDough", doughTable, 1200, 400, true, "Dough").gameObject;
            Solid(dough, true);
            Pizza pizza = game.pizzaDough = dough.AddComponent<Pizza>();
            // Four flags match the four topping objects built next, in the order Cheese, Olives,
            // Tomato, Capsicum, laid at x -45, -15, 15 and 45 on the dough.
            pizza.isToppingAdd = new bool[4];
            pizza.toppingObjects = new[] { "Cheese", "Olives", "Tomato", "Capsicum" }
                .Select((t, k) => Img("Pizza" + t, dough, 30 * k - 45, 0, false, t + "OnPizza").gameObject).ToArray();
            pizza.dragPizzaImage = new Sprite("DoughHeld");
            pizza.simpleDough = new Sprite("Dough");
            Drag(pizza, 1200, 400);
            // Must follow Drag, which sets oldParent to Kitchen; the dough's old parent is its own
            // table instead.
            pizza.oldParent = doughTable;
            GameObject ketchupObject = Img("Ketchup", kitchen, 1600, 600).gameObject;
            Solid(ketchupObject, true);
            Kitchup ketchup = ketchupObject.AddComponent<Kitchup>();
            ketchup.kitchupImages = Sprites("KetchupHeld", "Ketchup");
            ketchup.isMoveAble = true;
            Drag(ketchup, 1600, 600);
            // Built after Drag(ketchup), since that call creates ketchup.basePosition, which each
            // holder takes as its second ketchup place.
            game.pizzaPlaceHolders = new[] { PlaceHolder("PizzaPlaceHolder1", 1200, false, ketchup.basePosition), PlaceHolder("PizzaPlaceHolder2", 1400, true, ketchup.basePosition) };
            GameObject ovenObject = Img("Oven", kitchen, 1400, 400).gameObject;
            Solid(ovenObject, false);
            Oven oven = ovenObject.AddComponent<Oven>();
            oven.isFree = true;
            oven.ovenLids = Sprites("OvenOpen", "OvenClosed");
            oven.pizzaBakedImage = new Sprite("PizzaBaked");
            Image baking = Img("OvenPizza", ovenObject, 0, 0, true, "PizzaBaked");
            // Alpha 0 keeps the baked pizza invisible while the image stays enabled, so show
            // reports it with alpha 0.00.
            baking.color = new Color(1, 1, 1, 0);
            oven.pizzaPosition = baking.gameObject;
            oven.ovenLid = Img("OvenLid", ovenObject, 0, 0, true, "OvenClosed").gameObject;
            game.ovens = new[] { oven };

            GameObject trashObject = Img("Trash", kitchen, 1600, 0, true, "TrashClosed").gameObject;
            Solid(trashObject, false);
            Trash trash = game.trash = trashObject.AddComponent<Trash>();
            trash.trashImages = Sprites("TrashOpen", "TrashClosed");
            // The -10 text has two marks, up at y 100 and down at the trash's own y 0, and starts
            // hidden.
            trash.textPositions = new[] { Mark("TrashTextUp", 1600, 100), Mark("TrashTextDown", 1600, 0) };
            trash.text = Txt("TrashText", trashObject, 0, 0, "-10").gameObject;
            trash.text.SetActive(false);

            // The position in this list becomes each lock's numberAssignToGamePlayForLoadOrder and
            // is the index that scene 0's level data uses to choose which locks a level offers, so
            // reordering it changes which level offers which lock; four locks also get a tag.
            var locks = new (string name, Component item, int price, string tag)[]
            {
                ("RicePlate2Lock", plates.ricePlate[1], 30, null), ("RiceStove2Lock", stoves.riceSauceStove[1], 40, null),
                ("CapsicumLock", capsicum, 50, null), ("JuicerLock", juicerMachine.transform, 60, null),
                ("PastaPlate2Lock", plates.pastaPlate[1], 30, null), ("PastaStove2Lock", stoves.pastaSauceStove[1], 40, null),
                ("BreadTapLock", breadTap, 70, "SP"), ("PattyTapLock", pattyTap, 70, "PB"),
                ("PattyStoveLock", stoves.pattyStove[0], 40, "ST"), ("SandwichPlateLock", sandwichPlate, 30, "PS"),
                ("PizzaPlaceHolder2Lock", game.pizzaPlaceHolders[1], 80, null),
            };
            unlocking.objectsToUnlock = locks.Select((l, i) => Lock(l.name, l.item.gameObject, l.price, l.tag, i, unlocking)).ToArray();
            // Index 3 is the juicer lock: it unlocks the machine image, but its script object
            // becomes the juicer itself, replacing the machine set by Lock.
            unlocking.objectsToUnlock[3].GetComponent<UnlokingItem>().objectNecessaryForRunScript = juicer.gameObject;
            unlocking.unlockDialoguePositions = new[] { shown, hidden };
            GameObject unlock = unlocking.unlockItemDialogue = Dialogue("UnlockDialogue", hidden);
            unlocking.priceText = Txt("UnlockPriceText", unlock, 0, 100);
            unlocking.totalPriceText = Txt("UnlockTotalText", unlock, 0, 200);
            Btn("UnlockOkButton", unlock, -150, -200, unlocking.clickOnOkButton);
            Btn("UnlockNotNowButton", unlock, 150, -200, unlocking.clickOnNotNowButton);
            // The shop shares the unlock dialogue's panel, which stays active when OK opens the shop.
            unlocking.shopDialogue = Img("KitchenShop", unlock.transform.parent.gameObject, hidden.transform.position.x, hidden.transform.position.y).gameObject;
            BuildShop("Kitchen", unlocking.shopDialogue, unlocking.clickOnCrossButtonOfShop);

            GameOver(complete, shown, hidden);
            // The rate dialogue sits at the centre, outside the shown and hidden marks, and its
            // only button hides it.
            GameObject rate = game.rateDialogue = Img("RateDialogue", null, 960, 540, false).gameObject;
            Btn("RateButton", rate, 0, -100, () => rate.SetActive(false));

            GameObject tutorialObject = Obj("Tutorial", null, 0, 0);
            Tutorial tutorial = tutorialObject.AddComponent<Tutorial>();
            tutorial.hand = Img("TutorialHand", tutorialObject, 0, 0, false).gameObject;
            // Hand positions run in tutorial order: rice tap, sauce tap, first rice stove, first
            // customer and its coins, first rice plate, then the pasta steps and finally the first
            // lock.
            tutorial.handPositions = new[]
            {
                riceTap.gameObject, sauceTap.gameObject, stoves.riceSauceStove[0].gameObject, customers.customers[0].gameObject,
                customers.customers[0].coins, plates.ricePlate[0].gameObject, pastaTap.gameObject, pastaSauceTap.gameObject,
                plates.pastaPlate[0].gameObject, stoves.pastaSauceStove[0].gameObject, unlocking.objectsToUnlock[0],
            };
            // Ten full-screen backgrounds named TutorialBG0 to TutorialBG9, all centred at 960,
            // 540.
            tutorial.backgrounds = Enumerable.Range(0, 10).Select(i => Img("TutorialBG" + i, tutorialObject, 960, 540, false).gameObject).ToArray();
            tutorial.message = Img("TutorialMessage", tutorialObject, 960, 150, false).gameObject;
            tutorial.messageText = Txt("TutorialText", tutorial.message, 0, 0);
            tutorial.messages = new[]
            {
                "Tap the food to put it on a plate", "Tap the sauce to cook it", "Drag the cooked sauce onto the plate",
                "Drag the dish to the customer", "Tap the coins to collect them", "Tap a lock to unlock more kitchen items",
                "Drag the cooked pasta sauce onto the plate",
            };

            // Effects are indexed 0 Rain, 1 Snow, 2 Leaves, each a separate root image.
            game.environmentEffects = new[] { "Rain", "Snow", "Leaves" }.Select(n => Img(n, null, 960, 540, false).gameObject).ToArray();
        }

        /// <summary>
        /// Builds the HUD row at y 1050, with coins, score, customers, timer and level texts from x
        /// 200 to 1400 in steps of 300 and the recipe button at 1800; each counter component gets
        /// the Text it sits on, and the timer also gets the UI manager back. The target screen and
        /// recipe book are dialogues built with the hidden mark.
        /// </summary>
        static UiManagerGamePlayScript Hud(GameObject shown, GameObject hidden)
        {
            GameObject hud = Obj("HUD", null, 0, 0);
            UiManagerGamePlayScript ui = hud.AddComponent<UiManagerGamePlayScript>();
            Text text = Txt("CoinsText", hud, 200, 1050);
            ui.coins = text.gameObject.AddComponent<Coins>();
            ui.coins.coinsText = text;
            text = Txt("ScoreText", hud, 500, 1050);
            ui.score = text.gameObject.AddComponent<Score>();
            ui.score.scoreText = text;
            text = Txt("CustomersText", hud, 800, 1050);
            ui.customerUi = text.gameObject.AddComponent<CustomerUI>();
            ui.customerUi.customerText = text;
            text = Txt("TimerText", hud, 1100, 1050);
            ui.timer = text.gameObject.AddComponent<Timer>();
            ui.timer.timeText = text;
            ui.timer.uiManager = ui;
            ui.levelText = Txt("LevelText", hud, 1400, 1050);
            Btn("RecipeButton", hud, 1800, 1050, ui.openRecipieBook);

            ui.targetScreenPositions = new[] { shown, hidden };
            GameObject target = ui.targetScreen = Dialogue("TargetScreen", hidden);
            ui.levelTextNumber = Txt("TargetLevelText", target, 0, 300);
            ui.totalCustomerText = Txt("TargetCustomersText", target, 0, 200);
            ui.targetCustomerText = Txt("TargetGoalText", target, 0, 100);
            ui.totalTimeText = Txt("TargetTimeText", target, 0, 0);
            Btn("TargetPlayButton", target, 150, -200, ui.clickOnPlayButton);
            Btn("TargetHomeButton", target, -150, -200, ui.clickOnHomeButtonFromTargetScreen);
            ui.recipieBook = Dialogue("RecipeBook", hidden);
            Btn("RecipeClose", ui.recipieBook, 400, 300, ui.clickOnCrossButton);
            return ui;
        }

        // A seat: child 0 the body walking in from the door, child 1 the order box with the face
        // panel (frame, patience bar, emoji), the thinking text and the three order slots.
        static Customer Seat(int i, float x, GameObject door, GameObject exit, CustomerManager manager)
        {
            string name = "Customer" + (i + 1);
            GameObject seat = Obj(name, kitchen, x, 1000);
            Solid(seat, false);
            // The body's offset is the door's x minus the seat's, so it starts at the door: for
            // the seat at 600, an offset of -800 puts it at -200.
            Img(name + "Body", seat, door.transform.position.x - x, 0, false, "Male1");
            GameObject box = Img("OrderBox", seat, 0, 150, false).gameObject;
            GameObject face = Obj(name + "Face", box, -60, 0, false);
            Img(name + "FaceFrame", face, 0, 0, true, "Face");
            Img(name + "Patience", face, 0, -30, true, "Patience");
            Img(name + "Emoji", face, 0, 0, true, "EmojiCalm");
            Txt(name + "Thinking", box, 0, 0).gameObject.SetActive(false);
            GameObject items = Obj(name + "Items", box, 40, 0, false);
            // Order slots sit at -40, 0 and 40 inside the items panel, each with an OrderItem.
            for (int k = 1; k <= 3; k++)
                Img(name + "Item" + k, items, 40 * k - 80, 0, false, "OrderItem").gameObject.AddComponent<OrderItem>();
            Customer customer = seat.AddComponent<Customer>();
            customer.customerManager = manager;
            // Positions are door, seat and exit in that order; the seat object itself is the
            // middle stop.
            customer.customersPositions = new[] { door, seat, exit };
            customer.customerNumber = i;
            customer.timeToEnter = 1;
            customer.timeToLeave = 1;
            // The body, eat and angry arrays name the same three characters in the same order, so
            // one index picks a matching set.
            customer.bodies = Sprites("Male1", "Female1", "Male2");
            customer.eat = Sprites("Male1Eat", "Female1Eat", "Male2Eat");
            customer.expresrrions = Sprites("Male1Angry", "Female1Angry", "Male2Angry");
            customer.emogies = Sprites("EmojiCalm", "EmojiWorried", "EmojiAngry");
            return customer;
        }

        /// <summary>
        /// Coins sit at y 900, between the customer row and the shelves, with the pile left and the
        /// tip right of centre; the customer number ties them back to their seat.
        /// </summary>
        static GameObject SeatCoins(int i, float x, CoinsAnimationManager manager)
        {
            string name = "Customer" + (i + 1) + "Coins";
            GameObject o = Obj(name, kitchen, x, 900, false);
            CoinsAnimation coins = o.AddComponent<CoinsAnimation>();
            coins.coinAnimation = o.AddComponent<Animation>();
            coins.coins = Img(name + "Pile", o, -20, 0, true, "Coins").gameObject;
            coins.coinsAnimation = coins.coins.AddComponent<Animation>();
            coins.tip = Img(name + "Tip", o, 20, 0, true, "Tip").gameObject;
            coins.coinsParticles = Particles(name + "Particles", o, 0, 0).GetComponent<ParticleSystem>();
            coins.customerNumber = i;
            coins.waitTime = 0.5f;
            coins.coinsAnimationManager = manager;
            return o;
        }

        // Draggables share these inspector fields without sharing a base class.
        static void Drag(MonoBehaviour m, float x, float y)
        {
            // Each name is looked up as a public field on the runtime type and a missing field is
            // skipped, but the base mark, named after the object plus Base, is created at X, Y
            // even then.
            var fields = new (string, object)[]
            {
                ("parent", dragLayer), ("oldParent", kitchen), ("basePosition", Mark(m.gameObject.name + "Base", x, y)),
                ("mainCamera", camera), ("tableManager", table),
            };
            foreach (var (field, value) in fields)
                m.GetType().GetField(field)?.SetValue(m, value);
        }

        // Child 0 is the plate itself; placed items become its later children.
        static T Plate<T>(string name, float x, bool locked, int slots, string[] items, PlateManager manager) where T : Plate
        {
            GameObject o = Img(name, kitchen, x, 600, !locked).gameObject;
            Img(name + "Dish", o, 0, 0, true, "Plate");
            Solid(o, true);
            T plate = o.AddComponent<T>();
            plate.plateManager = manager;
            plate.isFree = plate.isMovable = !locked;
            plate.isItemPlaced = new bool[slots];
            // Spots step 10 px from 20 left of the plate: for RicePlate1 at x 200 they fall at
            // 180, 190, 200 and 210, one per sprite name.
            plate.positionObjects = items.Select((s, k) => Mark(name + "Spot" + (k + 1), x + 10 * k - 20, 600)).ToArray();
            plate.changeImagesOfItems = Sprites(items);
            Drag(plate, x, 600);
            return plate;
        }

        // Child 0 is the pan (or sauce) image; the cooking item takes sibling index 1.
        static T Stove<T>(string name, float x, bool locked, StoveManager manager, string pan, bool panShown) where T : Stove
        {
            GameObject o = Img(name, kitchen, x, 400, !locked, "Stove").gameObject;
            Img(name + pan, o, 0, 0, panShown, pan);
            Solid(o, true);
            o.AddComponent<Animation>();
            T stove = o.AddComponent<T>();
            stove.stoveManager = manager;
            // The place where the cooking item goes sits 10 px above the stove.
            stove.itemPlacePosition = new[] { Mark(name + "Spot", x, 410) };
            stove.flame = Img(name + "Flame", o, 0, -40, false, "Flame").gameObject;
            stove.particles = Particles(name + "Particles", o, 0, 50);
            stove.isFree = !locked;
            Drag(stove, x, 400);
            return stove;
        }

        static RiceSauceStove RiceStove(string name, float x, bool locked, StoveManager manager)
        {
            RiceSauceStove stove = Stove<RiceSauceStove>(name, x, locked, manager, "Pan", true);
            stove.lid = Img(name + "Lid", stove.gameObject, 0, 30, false, "Lid").gameObject;
            stove.lid.AddComponent<Animation>();
            return stove;
        }

        static PastaSauceStove PastaStove(string name, float x, bool locked, StoveManager manager)
        {
            PastaSauceStove stove = Stove<PastaSauceStove>(name, x, locked, manager, "Sauce", false);
            stove.bubblesImages = Sprites("Bubbles1", "Bubbles2");
            stove.sauceImages = Sprites("Sauce1", "Sauce2");
            return stove;
        }

        static Tapping Tap(string name, float x, bool locked, GameObject template)
        {
            Tapping tapping = null;
            // The button's action reads tapping when clicked, not when built, so it can be
            // declared before AddComponent assigns it.
            GameObject o = Btn(name, kitchen, x, 200, () => tapping.TapOnItem(), !locked);
            tapping = o.AddComponent<Tapping>();
            tapping.baseObjectForClone = template;
            tapping.tableManager = table;
            tapping.canTapOnItem = !locked;
            return tapping;
        }

        // Tap templates wait, active, under the inactive Templates root, like prefabs.
        static GameObject Boiled<T>(string name) where T : BoiledItems
        {
            T food = Img(name, templates, 0, 0).gameObject.AddComponent<T>();
            food.cloneFoodImage = new Sprite(name + "Served");
            return food.gameObject;
        }

        /// <summary>
        /// Builds a cooking-item template showing its Raw sprite, with raw, cooked and burnt
        /// sprites all derived from the same name.
        /// </summary>
        static GameObject Cooking<T>(string name) where T : CookingItems
        {
            T food = Img(name, templates, 0, 0, true, name + "Raw").gameObject.AddComponent<T>();
            food.rawImage = new Sprite(name + "Raw");
            food.cookedImage = new Sprite(name + "Cooked");
            food.burntImage = new Sprite(name + "Burnt");
            return food.gameObject;
        }

        static T Topping<T>(string name, float x, bool locked) where T : VegitableForTopping
        {
            GameObject o = Img(name, kitchen, x, 0, !locked).gameObject;
            Solid(o, true);
            T topping = o.AddComponent<T>();
            // Locked toppings are built unable to move; the lock list holds capsicum, the only
            // locked one.
            topping.isMoveAble = !locked;
            Drag(topping, x, 0);
            return topping;
        }

        // The drink's Image takes the drag; its child 0 is the cup that moves, holding the fill. It
        // stays active while locked, so that unlocking can start the fill; its machine shows then.
        static T Drink<T>(string name, float x, bool locked, string code) where T : JuiceAndCoffee
        {
            Image machine = Img(name, kitchen, x, 0);
            // A locked drink's image rejects raycasts, so Reach refuses taps on it until that
            // changes.
            machine.raycastTarget = !locked;
            GameObject o = machine.gameObject;
            GameObject cup = Img(name + "Cup", o, 0, -40, false, "Cup").gameObject;
            Solid(cup, true);
            T drink = o.AddComponent<T>();
            drink.fillingOfDrink = Img(name + "Fill", cup, 0, 0, true, name + "Drink");
            drink.pouring = Img(name + "Pouring", o, 0, 40, true, "Pouring1");
            drink.pouring.enabled = false;
            drink.pouringImages = Sprites("Pouring1", "Pouring2");
            drink.rawImages = new Sprite(name + "Empty");
            drink.objectToDrag = cup;
            drink.oldParent = o;
            drink.parent = dragLayer;
            // The cup's base mark is at the same point as the cup itself, 40 below the machine.
            drink.basePosition = Mark(name + "CupBase", x, -40);
            drink.tableManager = table;
            drink.mainCamera = camera;
            drink.isLocked = locked;
            // Setting a component's name renames its GameObject, so the machine object ends up
            // named by CODE, not NAME; its children keep their NAME-based names.
            drink.name = code;
            return drink;
        }

        static PizzaPlaceHolders PlaceHolder(string name, float x, bool locked, GameObject ketchupBase)
        {
            GameObject o = Img(name, kitchen, x, 600, !locked, "PizzaPlate").gameObject;
            Solid(o, true);
            PizzaPlaceHolders holder = o.AddComponent<PizzaPlaceHolders>();
            holder.pizza = Img(name + "Pizza", o, 0, 0, false, "PizzaBaked").gameObject;
            holder.kitchup = Img(name + "Ketchup", o, 0, 0, false, "KetchupOnPizza").gameObject;
            // The first ketchup place is 50 px right of and 50 above the holder; the second is the
            // ketchup bottle's base mark.
            holder.kitchupPlaces = new[] { Mark(name + "KetchupSpot", x + 50, 650), ketchupBase };
            holder.isFree = holder.isMoveAble = !locked;
            holder.isLocked = locked;
            Drag(holder, x, 600);
            return holder;
        }

        // A lock button over its item; its particles stay outside it, as the lock hides on unlock.
        static GameObject Lock(string name, GameObject item, int price, string tag, int index, UnlockingItemManager manager)
        {
            Vector3 p = item.transform.position;
            // The lock takes its item's world position but is parented to Kitchen, so hiding the
            // item does not hide the lock; the price and list index go onto the UnlokingItem.
            GameObject o = Btn(name, kitchen, p.x, p.y, null, false);
            if (tag != null)
                o.tag = tag;
            UnlokingItem unlock = o.AddComponent<UnlokingItem>();
            unlock.unlockingItemManager = manager;
            unlock.objectToUnlock = unlock.objectNecessaryForRunScript = item;
            unlock.particles = Particles(name + "Particles", kitchen, p.x, p.y);
            unlock.itemOfPrice = price;
            unlock.numberAssignToGamePlayForLoadOrder = index;
            return o;
        }

        /// <summary>
        /// Builds the win and fail dialogues; each paired Text array holds the win dialogue's text
        /// at index 0 and the fail dialogue's at index 1, in rows from y 150 down to 0. Stars sit
        /// at x -100, 0 and 100, and the fail dialogue's skip button is kept in WatchVedioButton.
        /// </summary>
        static void GameOver(GameComplete complete, GameObject shown, GameObject hidden)
        {
            GameObject win = complete.levelCompleteDialogue = Dialogue("LevelComplete", hidden);
            GameObject lose = complete.levelFailDialogue = Dialogue("LevelFail", hidden);
            complete.newPosition = shown;
            complete.blinkingStars = new[] { Img("LevelCompleteBlink", win, 0, 350, true, "Blink").gameObject, Img("LevelFailBlink", lose, 0, 350, true, "Blink").gameObject };
            complete.star = new Sprite("Star");
            complete.starImages = Enumerable.Range(1, 3).Select(k => Img("LevelCompleteStar" + k, win, 100 * k - 200, 250, true, "StarEmpty")).ToArray();
            Text[] Pair(string what, float y) => new[] { Txt("Complete" + what + "Text", win, 0, y), Txt("Fail" + what + "Text", lose, 0, y) };
            complete.customersText = Pair("Customers", 150);
            complete.earnedCoinsText = Pair("Earned", 100);
            complete.tipText = Pair("Tip", 50);
            complete.totalCoinsText = Pair("Total", 0);
            complete.starsParticles = Particles("StarsParticles", win, 0, 250).GetComponent<ParticleSystem>();
            complete.levelCompleteAnimation = win.AddComponent<Animation>();
            Btn("ReplayButton", win, -300, -200, complete.clickOnReplay);
            Btn("HomeButton", win, -100, -200, complete.clickOnHome);
            Btn("NextButton", win, 100, -200, complete.clickOnNext);
            Btn("WatchButton", win, 300, -200, complete.clickOnWatch);
            Btn("FailReplayButton", lose, -200, -200, complete.clickOnReplay);
            Btn("FailHomeButton", lose, 0, -200, complete.clickOnHome);
            complete.WatchVedioButton = Btn("WatchVideoButton", lose, 200, -200, complete.calickOnSkipLevelWatchVedio);
        }
    }
}
