/*
 * Builds the main menu scene and wires its objects into MainMenu, LevelManager and Level fields
 * through the Scenes helpers. Build makes the menu, truck, dialogues and settings fan, then the
 * level map, which starts inactive and goes to MainMenu as levelSelection. Every dialogue receives
 * the hidden mark, and the menu keeps both marks to move them. BuildSoundManager stands apart,
 * filling a SoundManager's clip fields by reflection.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    // Scene 0: the main menu with its settings, about-us, shop and exit dialogues, and the level map.
    public static class Scene0
    {
        // Per level: time, total customers, target, order set, environment effect.
        static readonly int[,] levels = { { 150, 3, 2, 0, 0 }, { 150, 3, 2, 1, 1 }, { 150, 4, 3, 2, 0 }, { 180, 4, 3, 3, 1 }, { 180, 4, 3, 4, 2 }, { 200, 6, 4, 5, 2 } };
        /// <summary>
        /// Each level's valueOfScroll, from 0 for level 1 up to 1 for level 6.
        /// </summary>
        static readonly float[] scroll = { 0, 0.1f, 0.3f, 0.5f, 0.7f, 1 };
        // Indexes into UnlockingItemManager.objectsToUnlock that each level makes available.
        static readonly int[][] unlocks = { new int[0], new int[0], new[] { 0, 1, 2 }, new[] { 6, 7, 8, 9, 3 }, new[] { 10, 2 }, new[] { 4, 5 } };

        public static void Build()
        {
            // The shown mark is at 960, 540 and the hidden one at y 2000; dialoguePositions keeps
            // them in that order, shown first.
            GameObject shown = Mark("DialogueShown", 960, 540), hidden = Mark("DialogueHidden", 960, 2000);

            GameObject menuObject = Obj("MainMenu", null, 0, 0);
            MainMenu menu = menuObject.AddComponent<MainMenu>();
            menu.truck = Img("Truck", menuObject, -600, 300).gameObject;
            // The truck starts at -600, 300, the same point as TruckStart, the last of its three
            // positions.
            menu.truckPositions = new[] { Mark("TruckStop1", 300, 300), Mark("TruckStop2", 600, 300), Mark("TruckStart", -600, 300) };
            menu.umbrella = Img("Umbrella", menu.truck, 0, 100, true, "Umbrella1");
            menu.umbrellaImages = Numbered("Umbrella", 3);
            menu.dialoguePositions = new[] { shown, hidden };
            Btn("PlayButton", menuObject, 960, 300, menu.clickOnPlayButton);

            GameObject about = Dialogue("AboutUs", hidden);
            Btn("AboutUsClose", about, 400, 300, () => menu.clickOnCrossOfDialogues(about));
            Btn("RateUsLink", about, -200, 0, () => menu.clickOnLinkButtons("https://example.com/rate-us"));
            Btn("MoreGamesLink", about, 0, 0, () => menu.clickOnLinkButtons("https://example.com/more-games"));
            Btn("PrivacyLink", about, 200, 0, () => menu.clickOnLinkButtons("https://example.com/privacy-policy"));
            GameObject shop = Dialogue("ShopDialogue", hidden);
            BuildShop("", shop, () => menu.clickOnCrossOfDialogues(shop));
            menu.exitDialogue = Dialogue("ExitDialogue", hidden);
            Btn("PlayOnButton", menu.exitDialogue, -150, -100, menu.clickOnPlayOn);
            Btn("QuitButton", menu.exitDialogue, 150, -100, menu.clickOnQuitButton);

            // Child 0 is the toggle; the others fan out to their places when it is clicked.
            GameObject settings = menu.settingsButtons = Obj("SettingsButtons", menuObject, 1800, 1000);
            // The five children are created in this order, so GetChild below yields
            // SettingsButton, SoundButton, MusicButton, AboutUsButton and ShopButton; a child
            // added earlier would shift the names of the places.
            Btn("SettingsButton", settings, 0, 0, menu.clickOnSettingsButton);
            menu.sound = Btn("SoundButton", settings, 0, 0, menu.clickOnToggleSound, false).GetComponent<Image>();
            menu.music = Btn("MusicButton", settings, 0, 0, menu.clickOnToggleMusic, false).GetComponent<Image>();
            Btn("AboutUsButton", settings, 0, 0, () => menu.clickOnAboutUsOrShop(about), false);
            Btn("ShopButton", settings, 0, 0, () => menu.clickOnAboutUsOrShop(shop), false);
            menu.buttonsPosition = new GameObject[5];
            // Places stack down from the toggle 150 px apart: SettingsButtonPlace at y 1000,
            // ShopButtonPlace at y 400.
            for (int i = 0; i < 5; i++)
                menu.buttonsPosition[i] = Mark(settings.transform.GetChild(i).name + "Place", 1800, 1000 - 150 * i);
            menu.soundImages = Sprites("SoundOn", "SoundOff");
            menu.musicImages = Sprites("MusicOn", "MusicOff");

            menu.levelSelection = LevelMap(menu);
        }

        /// <summary>
        /// Lays six level buttons along y 500 at x 200 to 1700 in steps of 300, each a disabled
        /// Button with the locked stone sprite, so a tap on it fails Reach until its Button is
        /// enabled. Each Level copies its row of the tables above.
        /// </summary>
        static GameObject LevelMap(MainMenu menu)
        {
            GameObject map = Obj("LevelSelection", null, 0, 0, false);
            LevelManager manager = map.AddComponent<LevelManager>();
            manager.scrollRect = map.AddComponent<ScrollRect>();
            manager.truck = Img("MapTruck", map, 0, 300).gameObject;
            Btn("HomeButton", map, 100, 1000, menu.clickOnHomeButton);
            manager.levels = new Level[6];
            for (int i = 0; i < 6; i++)
            {
                string name = "Level" + (i + 1);
                GameObject o = Btn(name, map, 200 + 300 * i, 500, null);
                o.GetComponent<Button>().enabled = false;
                o.GetComponent<Image>().sprite = new Sprite("LockedLevelStone");
                Level level = manager.levels[i] = o.AddComponent<Level>();
                level.levelManager = manager;
                level.levelNumber = i + 1;
                // Row i holds level i + 1: for level 4 the row 180, 4, 3, 3, 1 gives time 180, 4
                // total and 3 target customers, order set 3 and environment effect 1.
                level.levelTime = levels[i, 0];
                level.totalCustomers = levels[i, 1];
                level.targetCustomers = levels[i, 2];
                level.numberForGiveData = levels[i, 3];
                level.envoirmentEffect = levels[i, 4];
                level.valueOfScroll = scroll[i];
                // These indexes follow the order of the kitchen's lock list: level 3 offers the
                // second rice plate, second rice stove and capsicum locks, and level 6 the second
                // pasta plate and pasta stove.
                level.indexesOfUnlockingItem = unlocks[i];
                level.numberOfItemsToUnlockByThisLevel = unlocks[i].Length;
                level.text = Txt(name + "Text", o, 0, 0).gameObject;
                level.text.AddComponent<Outline>();
                level.glow = Img(name + "Glow", o, 0, 0, false, "Glow").gameObject;
                level.glow.AddComponent<Animator>();
                level.starParent = Obj(name + "Stars", o, 0, -80, false);
                level.starsImage = new Image[3];
                for (int k = 0; k < 3; k++)
                    level.starsImage[k] = Img(name + "Star" + (k + 1), level.starParent, 50 * k - 50, 0, true, "StarEmpty");
                level.star = new Sprite("Star");
                level.completeLevelStone = new Sprite("CompleteLevelStone");
                level.unlockLevelStone = new Sprite("UnlockedLevelStone");
            }
            manager.loadingScreen = Img("LoadingScreen", map, 960, 540, false).gameObject;
            return map;
        }

        public static void BuildSoundManager()
        {
            GameObject o = Obj("SoundManager", null, 0, 0);
            SoundManager sounds = o.AddComponent<SoundManager>();
            sounds.soundAudioSource = Obj("SoundSource", o, 0, 0).AddComponent<AudioSource>();
            sounds.musicAudioSource = Obj("MusicSource", o, 0, 0).AddComponent<AudioSource>();
            // Every clip field, single or array, gets a blank clip named after the field.
            foreach (FieldInfo f in typeof(SoundManager).GetFields())
            {
                // Matching is on the exact field type, so fields of any other type are left as
                // they are; an array field gets a one-element array holding one clip.
                if (f.FieldType == typeof(AudioClip))
                    f.SetValue(sounds, new AudioClip(f.Name));
                else if (f.FieldType == typeof(AudioClip[]))
                    f.SetValue(sounds, new[] { new AudioClip(f.Name) });
            }
        }
    }
}
