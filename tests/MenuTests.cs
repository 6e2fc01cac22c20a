/*
 * Drives the main menu, settings, dialogues, level map and shop through scripted input, then
 * checks the results through saved preferences, printed log lines, object positions and sprite
 * names. Each test calls Launch, sometimes with preference pairs seeded first, and then passes Run
 * a newline-separated script of click, key and wait steps. The output list keeps printed lines
 * across steps. Tests clear it before a step whose log lines must be checked on their own.
 * Positions are compared only after waits, so moving objects are checked where they settle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The screen position the AboutUs, ShopDialogue and ExitDialogue dialogues are expected to
    /// reach once opened.
    /// </summary>
    readonly Vector3 shown = new Vector3(960, 540, 0);

    /// <summary>
    /// Dereferences the object, its Image and the sprite without checks, so only call it for
    /// objects the test expects to exist.
    /// </summary>
    string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite.name;

    [Fact]
    public void FirstLaunchGrantsCoinsOnce()
    {
        Launch();
        Assert.Equal(400, Pref(GameConstants.totalCoins));
        // Seeding totalCoins with 50 shows the 400-coin grant applies only when no balance is
        // saved; it is not added on top of an existing one.
        Launch((GameConstants.totalCoins, 50));
        Assert.Equal(50, Pref(GameConstants.totalCoins));
    }

    [Fact]
    public void LogoAnimatesAndPlayOpensTheMapWithMusic()
    {
        Launch();
        Run("wait 2.1");
        Assert.Equal(new Vector3(600, 300, 0), Find("Truck").transform.position);
        var umbrellas = new HashSet<string>();
        // Eight samples 0.2 s apart cover 1.6 s, and more than one distinct sprite name proves the
        // umbrella cycles rather than staying fixed.
        for (int i = 0; i < 8; i++)
        {
            Run("wait 0.2");
            umbrellas.Add(SpriteOf("Umbrella"));
        }
        Assert.True(umbrellas.Count > 1);

        Run("click PlayButton");
        Assert.NotNull(Find("LevelSelection"));
        Assert.Null(Find("MainMenu"));
        Assert.True(Printed("Music: levelSelectionMusic"));
    }

    [Fact]
    public void SettingsToggleSoundAndMusicAndKeepTheChoice()
    {
        Launch();
        Run("click SettingsButton\nwait 0.5");
        Assert.Equal(new Vector3(1800, 850, 0), Find("SoundButton").transform.position);
        Run("click SoundButton\nwait 0.5");
        // After the toggle the sound button is gone, so the settings panel has closed.
        Assert.Null(Find("SoundButton"));
        Assert.Equal(0, Pref(GameConstants.soundStatus));
        // Clearing output isolates the music toggle. With sound off, its clicks must print no
        // "Sound:" lines.
        output.Clear();
        Run("click SettingsButton\nwait 0.5\nclick MusicButton\nwait 0.5");
        Assert.DoesNotContain(output, line => line.StartsWith("Sound:"));
        Assert.True(Printed("Music stopped"));

        output.Clear();
        // Relaunching in the same test checks that both off choices persist and that a second
        // launch leaves a single SoundManager root.
        Launch();
        Assert.Single(Engine.Roots, o => o.name == "SoundManager");
        Assert.False(Printed("Music:"));
        Assert.Equal("SoundOff", Script<MainMenu>("MainMenu").sound.sprite.name);
        // Turning music and then sound back on restarts the menu track and sets both status prefs
        // back to 1.
        Run("click SettingsButton\nwait 0.5\nclick MusicButton\nwait 0.5\nclick SettingsButton\nwait 0.5\nclick SoundButton");
        Assert.True(Printed("Music: mainMenuMusic"));
        Assert.Equal(1, Pref(GameConstants.soundStatus));
        Assert.Equal(1, Pref(GameConstants.musicStatus));
    }

    [Fact]
    public void AboutUsAndShopOpenAndCloseAndLinksOpenTheirUrl()
    {
        Launch();
        Run("click SettingsButton\nwait 0.5\nclick AboutUsButton\nwait 0.5");
        Assert.Equal(shown, Find("AboutUs").transform.position);
        Run("click RateUsLink\nclick MoreGamesLink\nclick PrivacyLink\nclick AboutUsClose\nwait 0.5");
        Assert.Null(Find("AboutUs"));
        // Three distinct OpenURL lines starting with http show that each link opens a different
        // address.
        Assert.Equal(3, output.Where(line => line.StartsWith("OpenURL: http")).Distinct().Count());

        Run("click SettingsButton\nwait 0.5\nclick ShopButton\nwait 0.5");
        Assert.Equal(shown, Find("ShopDialogue").transform.position);
        Run("click ShopClose\nwait 0.5");
        Assert.Null(Find("ShopDialogue"));
    }

    [Fact]
    public void BackKeyShowsExitDialogueWithAnAdPlayOnClosesQuitEnds()
    {
        Launch();
        // Escape acts as the back key, and opening the exit dialogue also requests an interstitial
        // ad.
        Run("key escape\nwait 0.5");
        Assert.Equal(shown, Find("ExitDialogue").transform.position);
        Assert.True(Printed("Ad: interstitial placeholder 0"));
        Run("click PlayOnButton\nwait 0.5");
        Assert.Null(Find("ExitDialogue"));
        Assert.False(Engine.QuitRequested);

        Run("key escape\nwait 0.5\nclick QuitButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelMapShowsStarsCurrentAndLockedLevels()
    {
        // Keys are built by appending a level number to a prefix. The expected map is level 1
        // complete with 2 of 3 stars, level 2 current and glowing, and level 3 locked.
        Launch((GameConstants.levelNumber + 2, 1), (GameConstants.levelStar + 1, 2));
        Run("click PlayButton\nwait 1.1");
        Assert.Equal("CompleteLevelStone", SpriteOf("Level1"));
        Assert.Equal(new[] { "Star", "Star", "StarEmpty" }, new[] { SpriteOf("Level1Star1"), SpriteOf("Level1Star2"), SpriteOf("Level1Star3") });
        Assert.Null(Find("Level1Glow"));
        Assert.Equal("UnlockedLevelStone", SpriteOf("Level2"));
        Assert.NotNull(Find("Level2Glow"));
        Assert.Equal(Find("Level2").transform.position, Find("MapTruck").transform.position);
        Assert.Equal("LockedLevelStone", SpriteOf("Level3"));
        Assert.Equal(Color.gray, Find("Level3Text").GetComponent<Text>().color);
        Assert.Null(Find("Level3Stars"));

        // A locked stone refuses the click and no scene loads.
        Run("click Level3");
        Assert.True(Printed("Not reachable: Level3"));
        Assert.False(Printed("Scene 1 loaded"));
        Run("click HomeButton");
        Assert.NotNull(Find("MainMenu"));
        Assert.Null(Find("LevelSelection"));
        output.Clear();
        Run("click PlayButton\nclick Level1");
        // Assert.Single requires the banner to be hidden exactly once for one level choice.
        Assert.Single(output, line => line == "Ad: banner hidden");
    }

    [Fact]
    public void ChoosingALevelStoresItsSettingsAndOpensTheKitchen()
    {
        // Seeding entries 2 and 3 makes Level3 selectable.
        Launch((GameConstants.levelNumber + 2, 1), (GameConstants.levelNumber + 3, 1));
        Run("click PlayButton");
        // The loading screen is taken before the click so its state can still be checked after
        // scene 1 loads.
        GameObject loading = Script<LevelManager>("LevelSelection").loadingScreen;
        Run("click Level3");
        Assert.True(loading.activeSelf);
        Assert.True(Printed("Scene 1 loaded"));
        // Choosing Level3 stores 2 as the selected number, while the target text still reads
        // "Level 3".
        Assert.Equal(2, Pref(GameConstants.selectedLevelNumber));
        Assert.Equal(150, Pref(GameConstants.selectedLevelTime));
        Assert.Equal(4, Pref(GameConstants.selectedLevelTotalCustomers));
        Assert.Equal(3, Pref(GameConstants.selectedLevelTargetCustomers));
        Assert.Equal(2, Pref(GameConstants.numberForGiveDataToGP));
        // Item unlock entries are keyed by appending 3 to their prefix, and for the index entry 3
        // and then 2.
        Assert.Equal(3, Pref(GameConstants.levelNumberItemUnlock + 3));
        Assert.Equal(2, Pref(GameConstants.levelNumberItemUnlockIndex + 3 + 2));
        Assert.Equal("Level 3", TextOf("TargetLevelText"));
    }

    [Fact]
    public void ShopAsksBillingAndGrantsOnlyPaidPurchasesAndVideoCoins()
    {
        Launch();
        Run("click SettingsButton\nwait 0.5\nclick ShopButton\nwait 0.5");
        string[] buttons = { "BuySmallPack", "BuyMediumPack", "BuyLargePack", "UnlockEverything", "RemoveAds" };
        string[] keys = { "buysmallpack", "buymediumpack", "buylargepack", "unlockeverything", "removeads" };
        // Each pack has a plain button and an LM variant. The variant's product id carries an
        // extra "lt". Cancelling both leaves coins and flags unchanged.
        for (int i = 0; i < buttons.Length; i++)
        {
            Run($"click {buttons[i]}\nclick {buttons[i]}LM");
            Assert.True(Printed($"Billing: purchase com.melrovik.streetfood.cooking.chef.{keys[i]} canceled"));
            Assert.True(Printed($"Billing: purchase com.melrovik.streetfood.cooking.chef.{keys[i]}lt canceled"));
        }
        Assert.Equal(400, Pref(GameConstants.totalCoins));
        Assert.Equal(0, Pref(GameConstants.isunlockAll));
        Assert.Equal(0, Pref(GameConstants.isRemoveAds));

        Shop shop = Script<Shop>("ShopDialogue");
        // Calling PurchaseSuccessful directly simulates completed payments. Across these three
        // grants the total rises from 400 to 900, and the unlock and remove-ads flags become 1.
        shop.PurchaseSuccessful(GameConstants.buySmallPackOfCoinsKey);
        shop.PurchaseSuccessful(GameConstants.unlockEverythingKeyLM);
        shop.PurchaseSuccessful(GameConstants.removeAdsKey);
        Run("wait 2.2");
        Assert.Equal(900, Pref(GameConstants.totalCoins));
        Assert.Equal("900", TextOf("ShopCoinsText"));
        Assert.Equal(1, Pref(GameConstants.isunlockAll));
        Assert.Equal(1, Pref(GameConstants.isRemoveAds));
        Assert.True(Printed("Ad: ads removed"));
        // With everything unlocked, the button no longer responds.
        Run("click UnlockEverything");
        Assert.True(Printed("Not reachable: UnlockEverything"));

        // Free coins plays a rewarded video and adds 20 coins, 900 to 920, updating the shop text
        // as well.
        Run("click FreeCoins\nwait 0.1");
        Assert.True(Printed("Ad: rewarded video"));
        Assert.Equal(920, Pref(GameConstants.totalCoins));
        Assert.Equal("920", TextOf("ShopCoinsText"));
    }
}
