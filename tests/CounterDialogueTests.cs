using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level end, rating, results, pause, power-ups, unlocking, machines, tabs,
// tutorial, the ad button and coins.
public class CounterDialogueTests
{
    /// <summary>
    /// Looked up on every use, since each level builds a new Play with a new manager.
    /// </summary>
    static GameManager Game => Play.Get<GameManager>("GameManager");

    /// <summary>
    /// saved sets saved values, such as coins, for the new run before the level starts.
    /// </summary>
    static Play Level(int level = 1, int seed = 1, System.Action saved = null)
    {
        var play = new Play(seed, saved);
        play.StartLevel(level);
        return play;
    }

    /// <summary>The customer's whole order in the basket: the customer now waits to pay.</summary>
    static Play Waiting(System.Action saved = null)
    {
        var play = Level(saved: saved);
        play.Pick("Tomato", 5);
        return play;
    }

    /// <summary>
    /// The level passes when the served count reaches the target: one short fails with 0 stars;
    /// exactly the target gives 1 star (3 of 2); one over gives 2 (4 of 2); all of a one-customer
    /// level gives 3.
    /// </summary>
    [Theory]
    [InlineData(3, 2, 1, 0, false)]
    [InlineData(3, 2, 2, 1, true)]
    [InlineData(4, 2, 3, 2, true)]
    [InlineData(1, 1, 1, 3, true)]
    public void StarsCountServedAgainstTargetAndTotal(int total, int target, int served, int stars, bool completed)
    {
        Level();
        Game.totalCustomersOfLevel = total;
        Game.targetCustomers = target;
        Game.serveCustomers = served;
        Game.commonThingsOnGameComplete();
        Assert.Equal(stars, Play.Pref(GameConstants.levelStar + 1));
        Assert.Equal(completed, Play.Find("LevelComplete") != null);
        Assert.Equal(!completed, Play.Find("LevelFail") != null);
    }

    [Fact]
    public void TheRatingDialogueComesEveryThirdLevelEndAndTheInterstitialEverySecond()
    {
        // The third call brings the rating dialogue, and every second call to callAd shows ad 2.
        var play = Level();
        var complete = Game.gameComplete;
        Assert.False(complete.callRatingDialogue());
        Assert.False(complete.callRatingDialogue());
        Assert.True(complete.callRatingDialogue());
        Assert.NotNull(Play.Find("RateDialogue"));
        Assert.DoesNotContain("GamePlay Ads Shown", play.Do(complete.callAd));
        Assert.Contains("ads: ad 2 shown", play.Do(complete.callAd));
        Assert.DoesNotContain("GamePlay Ads Shown", play.Do(complete.callAd));
        Assert.Contains("ads: ad 2 shown", play.Do(complete.callAd));
    }

    [Fact]
    public void RatingDialogueLikeDontLikeAndNotNow()
    {
        var play = Level();
        play.Do(Game.callRateDialogue, "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        // Like opens the store page, saves the flag as 1, closes the dialogue and shows the
        // results; Not Now leaves the flag at 0.
        Assert.Contains("open address: https://play.google.com/store/apps/details?id=YOUR_APP_ID", play.Do("click Like", "wait 0.5"));
        Assert.Equal(1, Play.Pref("callRateDialogue"));
        Assert.Null(Play.Find("RateDialogue"));
        Assert.NotNull(Play.Find("ResultOverlay"));

        play = Level();
        play.Do(Game.callRateDialogue, "wait 0.5");
        Assert.Contains("ads: feedback mail opened", play.Do("click DontLike", "wait 0.5"));

        play = Level();
        play.Do(Game.callRateDialogue, "wait 0.5", "click NotNow", "wait 0.5");
        Assert.Equal(0, Play.Pref("callRateDialogue"));
        Assert.NotNull(Play.Find("ResultOverlay"));
    }

    [Fact]
    public void ResultButtonsWatchNextReplayAndHome()
    {
        var play = Level();
        // Serving 3 passes level 1; watching gives the coin label 20, and Next loads scene 0 with
        // level 2 unlocked.
        Game.serveCustomers = 3;
        play.Do(Game.commonThingsOnGameComplete, "wait 2", "click CompleteWatch");
        Assert.Equal("20", Play.Text("CompleteCoins"));
        Assert.Contains("scene 0 loaded", play.Do("click Next"));
        Assert.Equal(1, Play.Pref(GameConstants.levelNumber + 2));
        Assert.NotNull(Play.Find("LevelSelection"));
        Assert.NotNull(Play.Find("Level2"));

        play = Level();
        // Nothing served fails the level, so the fail screen's buttons are the ones clicked here.
        play.Do(Game.commonThingsOnGameComplete, "wait 2", "click FailReplay");
        Assert.NotNull(Play.Find("LevelSelection"));
        play = Level();
        play.Do(Game.commonThingsOnGameComplete, "wait 2");
        Assert.Contains("ads: ad 1 shown", play.Do("click FailHome"));
        Assert.NotNull(Play.Find("MainMenu"));
    }

    [Fact]
    public void PauseFreezesResumesTogglesAndLeaves()
    {
        var play = Level();
        Assert.Contains("ads: ad 3 shown", play.Do("click Pause", "wait 0.5"));
        Assert.Equal(0, Time.timeScale);
        play.Do("click Resume", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("PauseDialogue"));
        // Both switches are saved as 0, and the music source must have nothing playing afterwards.
        play.Do("click Pause", "wait 0.5", "click PauseSound", "wait 0.5", "click Pause", "wait 0.5", "click PauseMusic");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus, 1));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.musicStatus, 1));
        Assert.DoesNotContain("music", play.Do("show MusicSource"));
        Assert.Equal("sound off", Play.Get<UI>("UI").soundAndMusicImages[1].sprite.name);
        Assert.Contains("scene 1 loaded", play.Do("wait 0.5", "click Pause", "wait 0.5", "click PauseReplay"));
        Assert.Contains("scene 0 loaded", play.Do("wait 1", "click Pause", "wait 0.5", "click PauseHome"));
    }

    [Fact]
    public void RobotRefreshesAndCandyStopsThePatienceForTheirCoinsOrTheShopOpens()
    {
        // The robot costs 20 and the candy 15: 100 goes to 80, 65, 45, 30, and after the replay to
        // 10.
        var play = Waiting(() => PlayerPrefs.SetInt(GameConstants.totalCoins, 100));
        play.Do("wait 10");
        play.Do("click Robot", "wait 0.5", "click PowerUpOK", "wait 1");
        Assert.Equal(80, Play.Pref(GameConstants.totalCoins));
        Assert.True(Play.Get<Image>("PatienceBar").fillAmount > 0.95f);
        play.Do("click Candy", "wait 0.5");
        Assert.Equal("You Have <color=blue>80</color> coins", Play.Text("PowerUpCoins"));
        play.Do("click PowerUpOK", "wait 45");
        Assert.Equal(65, Play.Pref(GameConstants.totalCoins));
        Assert.False(Game.customer.isTimeOut);
        Assert.Equal(Play.Find("CustomerAtCounter").transform.position, Play.Find("Customer").transform.position);
        Assert.Equal(0, Game.customerCounter);
        // After the first use each power-up is applied at once, for its price once.
        play.Do("click Robot", "wait 1");
        Assert.Equal(45, Play.Pref(GameConstants.totalCoins));
        Assert.True(Play.Get<Image>("PatienceBar").fillAmount > 0.95f);
        play.Do("click Candy", "wait 45");
        Assert.Equal(30, Play.Pref(GameConstants.totalCoins));
        Assert.False(Game.customer.isTimeOut);
        // After the replay a new order is filled, and the robot must again be applied at once,
        // with no dialogue.
        play.Do("click Pause", "wait 0.5", "click PauseReplay", "wait 1", "click PlayLevel", "wait 5");
        foreach (var (name, price) in Play.Order()) play.Pick(name, price);
        play.Do("wait 10", "click Robot", "wait 1");
        Assert.Equal(10, Play.Pref(GameConstants.totalCoins));
        Assert.True(Play.Get<Image>("PatienceBar").fillAmount > 0.95f);
        Assert.Null(Play.Find("PowerUpDialogue"));

        // With no coins, OK on a power-up opens the shop instead, and closing it leaves time
        // running.
        play = Waiting();
        play.Do("click Robot", "wait 0.5");
        Assert.Equal("You don't have enough coins. Do you want to get more coins?", Play.Text("PowerUpPrice"));
        play.Do("click PowerUpOK", "wait 1");
        Assert.NotNull(Play.Find("ShopDialogue"));
        play.Do("click CloseShop", "wait 0.5");
        Assert.Null(Play.Find("ShopDialogue"));
        Assert.Equal(1, Time.timeScale);
        play.Do("click Robot", "click PowerUpNotOK", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("PowerUpDialogue"));
        play.Do("click Candy", "wait 0.5", "click PowerUpOK", "wait 1");
        Assert.NotNull(Play.Find("ShopDialogue"));
    }

    [Fact]
    public void ABuyableItemIsUnlockedWithCoinsOrTheShopOpens()
    {
        System.Action level2 = () => PlayerPrefs.SetInt(GameConstants.levelNumber + 2, 1);
        // The cabbage costs 50: 100 goes to 50, and Not Now must leave it unclickable.
        var play = Level(2, saved: () => { level2(); PlayerPrefs.SetInt(GameConstants.totalCoins, 100); });
        play.Do("click CabbageLock", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        play.Do("click UnlockNotNow", "wait 0.5");
        Assert.Null(Play.Find("UnlockItemDialogue"));
        Assert.False(Play.Get<Image>("Cabbage").raycastTarget);
        play.Do("click CabbageLock", "wait 0.5", "click UnlockOK", "wait 1");
        Assert.Equal(50, Play.Pref(GameConstants.totalCoins));
        Assert.True(Play.Get<Image>("Cabbage").raycastTarget);
        Assert.Equal(1, Play.Pref("CabbageItemUnlocked"));

        play = Level(2, saved: level2);
        play.Do("click CabbageLock", "wait 0.5", "click UnlockOK", "wait 1");
        Assert.NotNull(Play.Find("ShopDialogue"));
        Assert.Equal(0, Play.Pref("CabbageItemUnlocked"));
    }

    [Fact]
    public void TheCardMachineAndTheScannerAreBoughtWithCoins()
    {
        // The card machine costs 30 and the scanner 60: 260 goes to 230, then 170.
        var play = Level(saved: () => PlayerPrefs.SetInt(GameConstants.totalCoins, 260));
        play.Do("click CardMachineLock", "wait 0.5", "click CardMachineNotOK", "wait 0.5");
        Assert.NotNull(Play.Find("CardMachineLock"));
        play.Do("click CardMachineLock", "wait 0.5", "click CardMachineOK", "wait 0.5");
        Assert.Equal(1, Play.Pref(GameConstants.unlockCrediteCardMachine));
        Assert.Null(Play.Find("CardMachineLock"));
        Assert.Equal(230, Play.Pref(GameConstants.totalCoins));
        play.Do("click ScannerLock", "wait 0.5", "click ScannerOK", "wait 0.5");
        Assert.True(Play.Get<BoxCollider2D>("Scanner").enabled);
        Assert.Equal(170, Play.Pref(GameConstants.totalCoins));
        Assert.Null(Play.Find("ScannerDialogue"));
    }

    [Fact]
    public void CategoryTabsShowOneShelfAndMoveTheTutorialHandOnce()
    {
        var play = Level();
        play.Do("click TutorialOK", "click DairyTab");
        Assert.NotNull(Play.Find("DairyShelf"));
        Assert.Null(Play.Find("VegetablesShelf"));
        Assert.Equal("dairy tab on", Play.Sprite("DairyTab"));
        Assert.Equal("vegetables tab off", Play.Sprite("VegetablesTab"));
        Assert.Equal(1, Play.Pref("isTutrialForITemRun"));
        play.Do("click VegetablesTab", "wait 0.1");
        // The hand moves onto the first item just once, after the tab switch that follows the
        // tutorial being marked as run.
        Assert.Equal(Play.Find("Tomato").transform.position, Play.Find("TutorialHand").transform.position);
    }

    [Fact]
    public void TheTutorialHandFollowsTheStepsAndTheToggleSwitchesItOff()
    {
        var play = Level();
        play.Do("click TutorialOK");
        Assert.Equal(Play.Find("VegetablesTab").transform.position, Play.Find("TutorialHand").transform.position);
        play.Do("click VegetablesTab", "click Tomato", "wait 1", "click Key5", "wait 0.1");
        Assert.Equal(Play.Find("Plus").transform.position, Play.Find("TutorialHand").transform.position);
        play.Do("click Plus", "click Tomato(Clone)", "wait 2");
        Assert.Equal(Play.Find("Total").transform.position, Play.Find("TutorialHand").transform.position);

        // The toggle saves 0 for the tutorial key and removes the tutorial; clicking it again
        // brings the tutorial back.
        play.Do("click TutorialToggle");
        Assert.Null(Play.Find("Tutorial"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsTutoRialOn", 1));
        Assert.Equal("tutorial off", Play.Sprite("TutorialToggle"));
        play.Do("click TutorialToggle");
        Assert.NotNull(Play.Find("Tutorial"));
    }

    [Fact]
    public void TheAdButtonShowsAnAdAndItsAnimationReplays()
    {
        var play = Level();
        Assert.Contains("ads: ad 5 shown", play.Do("click AdButton"));
        // Clicking shows ad 5 and stops the shake, which must be playing again after 50 seconds.
        Assert.Null(Play.Get<Animation>("AdButton").playing);
        play.Do("wait 50");
        Assert.Equal("ad button shake", Play.Get<Animation>("AdButton").playing);
    }

    [Fact]
    public void EarnedCoinsShowInTheLabelAndSpendingTakesThePriceOffTheSavedTotal()
    {
        var play = Level(saved: () => PlayerPrefs.SetInt(GameConstants.totalCoins, 100));
        // The label shows this level's coins, 30 then 10; spending 50 more leaves it at 10, while
        // the saved total goes 130, 110, 60.
        Game.uiManager.addCoins(30);
        Assert.Equal("30", Play.Text("CoinsText"));
        Assert.Equal(130, Play.Pref(GameConstants.totalCoins));
        Coins._instance.SubtractCoins(20);
        Assert.Equal("10", Play.Text("CoinsText"));
        Assert.Equal(110, Play.Pref(GameConstants.totalCoins));
        Coins._instance.SubtractCoins(50);
        Assert.Equal("10", Play.Text("CoinsText"));
        Assert.Equal(60, Play.Pref(GameConstants.totalCoins));
    }
}
