/*
 * Plays whole levels through host commands to check the game around the cooking. It covers the
 * target screen, customers ordering, losing patience and paying, the HUD and its clock, level fail
 * and completion with stars, and the completion buttons. It also checks the skip-level video, the
 * recipe book, ad output and level weather. Helpers build the script that serves one rice dish and
 * a run that finishes level 1 with all three customers paid, so later tests reach the completion
 * screen in a few lines. Results are read from texts, sprite names, saved prefs and the host's
 * printed output.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitchenTests : GameTest
{
    /// <summary>
    /// Order items and emojis are identified by this sprite name.
    /// </summary>
    string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite.name;

    /// <summary>
    /// Builds one script: tap rice and sauce, wait for the sauce, plate it, run the optional
    /// topping command, serve, and wait half a second. The default cook time of 2.5 seconds is used
    /// on level 1, while level 3 tests pass 7.5.
    /// </summary>
    void ServeRice(string customer, string topping = "", float cook = 2.5f)
    {
        Run($"click BoiledRiceTap\nclick RiceSauceTap\nwait {cook}\ndrag RiceStove1 RicePlate1\n{topping}\ndrag RicePlate1 {customer}\nwait 0.5");
    }

    // Level 1 orders RS, RSO and RSC: all three served and paid give three stars.
    void CompleteLevel1()
    {
        // The 4.5-second wait comes before the first dish is served, matching the time orders take
        // to show in the arrival test.
        Run("wait 4.5");
        ServeRice("Customer1");
        ServeRice("Customer2", "drag Olives RicePlate1");
        ServeRice("Customer3", "drag Cheese RicePlate1");
        // Coins are collected after a 1.5-second wait, and three more seconds pass before the
        // completion checks.
        Run("wait 1.5\nclick Customer1Coins\nclick Customer2Coins\nclick Customer3Coins\nwait 3");
    }

    void ReplayLevel1(string replayButton)
    {
        Run($"click {replayButton}\nclick Level1\nwait 1\nclick TargetPlayButton");
    }

    [Fact]
    public void TargetScreenShowsTheLevelAndPlayOrHomeLeaveIt()
    {
        // The target screen shows level 1's data with time stopped. Home returns to the menu and
        // restores time.
        Launch();
        Run("click PlayButton\nclick Level1\nwait 1");
        Assert.Equal("Level 1", TextOf("TargetLevelText"));
        Assert.Equal("3", TextOf("TargetCustomersText"));
        Assert.Equal("2", TextOf("TargetGoalText"));
        Assert.Equal("150 Sec", TextOf("TargetTimeText"));
        Assert.Equal(0, Time.timeScale);
        Run("click TargetHomeButton");
        Assert.NotNull(Find("MainMenu"));
        Assert.Equal(1, Time.timeScale);

        // Play leaves the target screen and starts the level, with 150 seconds shown as 2:30.
        Run("click PlayButton\nclick Level1\nwait 1\nclick TargetPlayButton\nwait 1");
        Assert.Null(Find("TargetScreen"));
        Assert.NotNull(Find("Customer1Body"));
        Assert.Equal("2:30", TextOf("TimerText"));
    }

    [Fact]
    public void CustomersOrderLosePatienceLeaveAngryAndTheNextTakesTheSeat()
    {
        PlayLevel(3);
        Run("wait 0.5");
        // Half a second in, Customer1's x position lies between -199 and 599.
        Assert.InRange(Find("Customer1Body").transform.position.x, -199f, 599f);
        // A thinking bubble shows at 2 seconds and the orders at 4.5. Customer1 asks for RS and
        // PS, Customer2 for RSC, and the emoji starts calm.
        Run("wait 1.5");
        Assert.NotNull(Find("Customer1Thinking"));
        Run("wait 2.5");
        Assert.Equal("RS", SpriteOf("Customer1Item1"));
        Assert.Equal("PS", SpriteOf("Customer1Item2"));
        Assert.Null(Find("Customer1Item3"));
        Assert.Equal("RSC", SpriteOf("Customer2Item1"));
        Assert.Equal("EmojiCalm", SpriteOf("Customer1Emoji"));

        // Thirty seconds later the patience bar is near half and the emoji is worried. Twenty more
        // seconds make it angry, and ten more remove the order box with Angry printed.
        Run("wait 30");
        Assert.InRange(Find("Customer1Patience").GetComponent<Image>().fillAmount, 0.4f, 0.6f);
        Assert.Equal("EmojiWorried", SpriteOf("Customer1Emoji"));
        Run("wait 20");
        Assert.Equal("EmojiAngry", SpriteOf("Customer1Emoji"));
        Run("wait 10");
        Assert.Null(Find("Customer1/OrderBox"));
        Assert.True(Printed("Angry"));
        Run("wait 8");
        // Eight seconds later, one of the three seats shows a new order whose first item is RSCO.
        Assert.Contains("RSCO", new[] { 1, 2, 3 }.Select(i => Find($"Customer{i}Item1")?.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void ServedCustomerPaysWhenTheWholeOrderArrivedAndCoinsBringTheNext()
    {
        PlayLevel(3);
        Run("wait 4.5");
        // Serving RS to Customer1 clears only Item1; with PS still open, no coins appear.
        ServeRice("Customer1", cook: 7.5f);
        Assert.Null(Find("Customer1Item1"));
        Assert.NotNull(Find("Customer1Item2"));
        Run("wait 2");
        Assert.Null(Find("Customer1Coins"));

        // Customer2's single RSC order is complete, so a coin pile and tip appear, yet the shown
        // coins stay at 400 until collected.
        ServeRice("Customer2", "drag Cheese RicePlate1", 7.5f);
        Assert.Null(Find("Customer2Item1"));
        Run("wait 2");
        Assert.NotNull(Find("Customer2CoinsPile"));
        Assert.NotNull(Find("Customer2CoinsTip"));
        Assert.Equal("400", TextOf("CoinsText"));
        // Collecting adds 6 to 9 coins to the total and to the score and counts one of four
        // customers. Four seconds later the seat's next order is RSCO.
        Run("click Customer2Coins\nwait 1");
        int earned = Pref(GameConstants.totalCoins) - 400;
        Assert.InRange(earned, 6, 9);
        Assert.Equal((400 + earned).ToString(), TextOf("CoinsText"));
        Assert.Equal(earned.ToString(), TextOf("ScoreText"));
        Assert.Equal("1/4", TextOf("CustomersText"));
        Run("wait 4");
        Assert.Equal("RSCO", SpriteOf("Customer2Item1"));
    }

    [Fact]
    public void OrderWithTheSameDishTwiceTakesOneDeliveryEach()
    {
        PlayLevel(1);
        Run("wait 4.5");
        ServeRice("Customer1");
        Run("wait 1.5\nclick Customer1Coins\nwait 1");
        // Sends a 60-second order asking for RS twice.
        Script<Customer>("Customer1").sendCustomer(JsonMapper.ToObject("{\"CustomerTime\":60,\"Items\":[\"RS\",\"RS\"]}"));
        Run("wait 4.5");
        // The first RS clears Item1 only; the second completes the order and brings coins.
        ServeRice("Customer1");
        Assert.Null(Find("Customer1Item1"));
        Assert.NotNull(Find("Customer1Item2"));
        ServeRice("Customer1");
        Run("wait 1.5");
        Assert.NotNull(Find("Customer1Coins"));
    }

    [Fact]
    public void PartlyServedCustomerWhoTimesOutPaysNoTip()
    {
        PlayLevel(4, SandwichUnlocked);
        // A sandwich without cheese is served and its coins are collected. Seven seconds later
        // Customer2's new order starts with SPCT.
        Run("wait 5\nclick BreadTap\nclick PattyTap\nwait 7.5\ndrag PattyStove1 SandwichPlate1\nwait 0.5\ndrag Tomato SandwichPlate1\nwait 0.5\ndrag SandwichPlate1 Customer2\nwait 2\nclick Customer2Coins\nwait 7");
        Assert.Equal("SPCT", SpriteOf("Customer2Item1"));
        int coins = Pref(GameConstants.totalCoins);
        Run("drag Coffee1 Customer2\nwait 70");
        CoinsAnimation pay = Script<CoinsAnimation>("Customer2Coins");
        Run("click Customer2Coins\nwait 1");
        // The coffee is served, then the customer's time runs out. Collecting pays exactly
        // customerReward, with no tip on top.
        Assert.Equal(coins + pay.customerReward, Pref(GameConstants.totalCoins));
    }

    [Fact]
    public void HudShowsCoinsScoreCustomersAndAClockThatTicksNearTheEnd()
    {
        // The saved coins and score show as given, with isCoinsGivenToUser keeping the 250.
        PlayLevel(1, (GameConstants.isCoinsGivenToUser, 1), (GameConstants.totalCoins, 250), (GameConstants.totalScore, 40));
        Run("wait 0.5");
        Assert.Equal("250", TextOf("CoinsText"));
        Assert.Equal("40", TextOf("ScoreText"));
        Assert.Equal("0/3", TextOf("CustomersText"));
        Assert.Equal("Level 1", TextOf("LevelText"));
        Assert.Equal("2:30", TextOf("TimerText"));
        Run("wait 1");
        Assert.Equal("2:29", TextOf("TimerText"));

        // A served customer whose coins lie uncollected keeps the level open until time runs out.
        Run("wait 3");
        ServeRice("Customer1");
        // By now 137.5 of 150 seconds have passed (4.5, plus 3 serving, plus 130) and no clock has
        // sounded. Seven more seconds leave 5.5, and the clock has played with the timer below ten
        // seconds.
        Run("wait 130");
        Assert.False(Printed("Sound: clock"));
        Run("wait 7");
        Assert.True(Printed("Sound: clock"));
        Assert.StartsWith("0:0", TextOf("TimerText"));
    }

    [Fact]
    public void LevelEndsFailedWithTooFewServedAndCompleteWithStarsSaved()
    {
        // With dialogueCounter at 2, failing shows no rate dialogue, while the later completion
        // shows it and resets the counter to 0.
        PlayLevel(1, (GameConstants.dialogueCounter, 2));
        Run("wait 100");
        Assert.NotNull(Find("LevelFail"));
        Assert.Null(Find("LevelComplete"));
        Assert.Equal("0/3", TextOf("FailCustomersText"));
        Assert.Null(Find("RateDialogue"));

        ReplayLevel1("FailReplayButton");
        // A full run gives three stars, saved under levelStar plus the level number. The earned
        // and tip texts match the UI manager's values, and the total matches the saved score.
        CompleteLevel1();
        Assert.NotNull(Find("LevelComplete"));
        Assert.Equal(3, Pref(GameConstants.levelStar + 1));
        Assert.All(new[] { 1, 2, 3 }, k => Assert.Equal("Star", SpriteOf("LevelCompleteStar" + k)));
        Assert.Equal("3/3", TextOf("CompleteCustomersText"));
        var game = Script<GameManager>("GameManager");
        Assert.Equal(game.uiManager.getEarnedCoins().ToString(), TextOf("CompleteEarnedText"));
        Assert.Equal(game.uiManager.getTip().ToString(), TextOf("CompleteTipText"));
        Assert.Equal(Pref(GameConstants.totalScore).ToString(), TextOf("CompleteTotalText"));
        Assert.NotNull(Find("RateDialogue"));
        Assert.Equal(0, Pref(GameConstants.dialogueCounter));
        Run("click RateButton");
        Assert.Null(Find("RateDialogue"));
    }

    [Fact]
    public void GameCompleteButtonsReplayHomeNextAndWatch()
    {
        PlayLevel(1);
        CompleteLevel1();
        // Watch adds the earned coins once more and doubles the shown amount; a second Watch
        // changes nothing.
        int earned = Script<GameComplete>("GameManager").earnedCoins;
        int coins = Pref(GameConstants.totalCoins);
        Run("click WatchButton\nwait 0.1");
        Assert.Equal(coins + earned, Pref(GameConstants.totalCoins));
        Assert.Equal((2 * earned).ToString(), TextOf("CompleteEarnedText"));
        Run("click WatchButton\nwait 0.1");
        Assert.Equal((2 * earned).ToString(), TextOf("CompleteEarnedText"));

        // Replay opens level selection with time restored.
        Run("wait 4\nclick ReplayButton");
        Assert.NotNull(Find("LevelSelection"));
        Assert.Equal(1, Time.timeScale);

        Run("click Level1\nwait 1\nclick TargetPlayButton");
        CompleteLevel1();
        // Output is cleared so the interstitial check sees only what Home prints.
        output.Clear();
        Run("click HomeButton");
        Assert.NotNull(Find("MainMenu"));
        Assert.True(Printed("Ad: interstitial placeholder 1"));

        Run("click PlayButton\nclick Level1\nwait 1\nclick TargetPlayButton");
        CompleteLevel1();
        // Next saves level 2 as unlocked and opens level selection with it highlighted.
        Run("click NextButton");
        Assert.Equal(1, Pref(GameConstants.levelNumber + 2));
        Assert.NotNull(Find("LevelSelection"));
        Assert.NotNull(Find("Level2Glow"));
    }

    [Fact]
    public void SkipLevelVideoAfterTwoFailuresUnlocksTheNextLevelAndResumesTime()
    {
        PlayLevel(1);
        // The first failure offers no video. After the second, time stops with the button shown,
        // and watching unlocks level 2 and resumes time.
        Run("wait 100");
        Assert.Null(Find("WatchVideoButton"));
        ReplayLevel1("FailReplayButton");
        Run("wait 100\nwait 5");
        Assert.Equal(0, Time.timeScale);
        Run("click WatchVideoButton\nwait 0.1");
        Assert.Equal(1, Pref(GameConstants.levelNumber + 2));
        Assert.NotNull(Find("LevelSelection"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RecipeBookOpensAndCloses()
    {
        PlayLevel(1);
        // The recipe book opens at (960, 540) with time stopped; closing removes it and restores
        // time.
        Run("click RecipeButton\nwait 0.5");
        Assert.Equal(new Vector3(960, 540, 0), Find("RecipeBook").transform.position);
        Assert.Equal(0, Time.timeScale);
        Run("click RecipeClose\nwait 0.5");
        Assert.Null(Find("RecipeBook"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AdsInterstitialEveryThirdLevelEndBannerOnMenuAndRewardedVideo()
    {
        // Starting from an ads counter of 2, the menu banner is shown and hidden. The failed end
        // prints no "placeholder 2" interstitial; the completed end does and leaves the counter at
        // 1. Watch then plays a rewarded video.
        PlayLevel(1, (GameConstants.adsCounter, 2));
        Assert.True(Printed("Ad: banner shown"));
        Assert.True(Printed("Ad: banner hidden"));
        Run("wait 100");
        Assert.False(Printed("Ad: interstitial placeholder 2"));

        ReplayLevel1("FailReplayButton");
        CompleteLevel1();
        Assert.True(Printed("Ad: interstitial placeholder 2"));
        Assert.Equal(1, Pref(GameConstants.adsCounter));
        Run("click WatchButton");
        Assert.True(Printed("Ad: rewarded video"));
    }

    [Fact]
    public void TheLevelsEnvironmentEffectShows()
    {
        // Level 2 shows snow and neither rain nor leaves.
        PlayLevel(2);
        Assert.NotNull(Find("Snow"));
        Assert.Null(Find("Rain"));
        Assert.Null(Find("Leaves"));
    }
}
