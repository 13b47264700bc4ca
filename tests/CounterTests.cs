/*
 * Plays levels at the farm counter from start to finish through the Play driver, issuing clicks,
 * drags and simulated waits, then reading texts, sprites, saved values and the engine's error
 * count. Level starts a Play with a seed and an optional callback that stores saved values before
 * the scene is built. Game looks up the GameManager of whichever level was started last. Several
 * tests start a second Play after the first, so the checks that follow read that newer scene.
 */
using System.Linq;
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level played at the counter.
public class CounterTests
{
    /// <summary>
    /// Tests pass seed 2 with the card machine unlocked when they need a card payment.
    /// </summary>
    static Play Level(int level, int seed = 1, System.Action saved = null)
    {
        var play = new Play(seed, saved);
        play.StartLevel(level);
        return play;
    }

    static GameManager Game => Play.Get<GameManager>("GameManager");

    [Fact]
    public void LevelStartShowsTheTargetPausedAndRestoresUnlockedItemsAndMachines()
    {
        var play = new Play(saved: () =>
        {
            // The key is the levelNumber text with 2 appended, which the Level2 click below relies
            // on.
            PlayerPrefs.SetInt(GameConstants.levelNumber + 2, 1);
            PlayerPrefs.SetInt(GameConstants.totalCoins, 77);
            PlayerPrefs.SetInt("MilkItemUnlocked", 1);
            PlayerPrefs.SetInt(GameConstants.unlockScannerMachine, 1);
        });
        var target = play.Do("click Play", "click Level2", "wait 1", "show TargetScreen");
        Assert.Contains("TargetLevel \"2\"", target);
        Assert.Contains("TargetCustomers \"3\"", target);
        Assert.Contains("TargetGoal \"2\"", target);
        Assert.Contains("TargetCoins \"77\"", target);
        // The target screen holds the game paused; after PlayLevel the next test finds timeScale
        // back at 1.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Get<Image>("Tomato").raycastTarget);
        // A locked shelf item is shown grey and takes no clicks, while Tomato stays clickable.
        Assert.Contains("Cabbage [cabbage] grey", play.Do("show VegetablesShelf"));
        Assert.False(Play.Get<Image>("Cabbage").raycastTarget);
        Assert.False(Game.itemManager.items[4].isLocked);
        Assert.True(Play.Get<BoxCollider2D>("Scanner").enabled);
        Assert.Null(Play.Find("ScannerLock"));
        Assert.NotNull(Play.Find("CardMachineLock"));

        // isunlockAll alone opens every item and removes both machine locks.
        var all = new Play(saved: () => PlayerPrefs.SetInt(GameConstants.isunlockAll, 1));
        all.Do("click Play", "click Level1", "wait 1");
        Assert.All(Game.itemManager.items, item => Assert.False(item.isLocked));
        Assert.Null(Play.Find("CardMachineLock"));
        Assert.Null(Play.Find("ScannerLock"));
    }

    [Fact]
    public void PlayBringsTheFirstCustomerWithTheOrderThePatienceBarAndTheTutorial()
    {
        var play = new Play();
        play.Do("click Play", "click Level1", "wait 1", "click PlayLevel", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Play.Find("Customer"));
        // The customer walks in first; the order for five tomatoes appears by the five-second
        // mark, with the tutorial and the customer counts.
        Assert.Null(Play.Find("OrderBubble"));
        play.Do("wait 3");
        Assert.Equal(new[] { ("Tomato", 5) }, Play.Order());
        Assert.StartsWith("Welcome to your farm shop!", Play.Text("TutorialText"));
        Assert.Equal("1", Play.Text("CustomersEntered"));
        Assert.Equal("/3", Play.Text("CustomersTotal"));
        float full = Play.Get<Image>("PatienceBar").fillAmount;
        play.Do("wait 10");
        // Ten seconds drain more than a fifth of the patience bar.
        Assert.True(Play.Get<Image>("PatienceBar").fillAmount < full - 0.2f);
    }

    [Fact]
    public void AnOrderedShelfItemGoesPricedToTheCounterAndOneNotOrderedIsThrownAway()
    {
        var play = Level(1);
        // Items that are not in the order get no counter copy and open no calculator.
        play.Do("click Carrot", "wait 1");
        Assert.Null(Play.Find("Carrot(Clone)"));
        Assert.Null(Play.Find("Calculator"));
        play.Do("click Tomato", "wait 1");
        Assert.Contains("PriceTagText \"$5\"", play.Do("show Tomato(Clone)"));
        Assert.Equal("Enter Price of Item!", Play.Text("CalculatorScreen"));
        play.Do("click Potato", "wait 1");
        Assert.Null(Play.Find("Potato(Clone)"));
        // Single over a range of the child count checks that exactly one item sits under
        // CounterItems.
        Assert.Single(Enumerable.Range(0, Play.Find("CounterItems").transform.childCount));
    }

    [Fact]
    public void TheTypedPriceIsCheckedAddedAndTheItemGoesToTheBasketAndOffTheOrder()
    {
        var play = Level(1);
        play.Do("click Tomato", "wait 1", "click Key7");
        // 7 does not match the tag's $5, so the warning shows and nothing is entered; Plus with no
        // digits then adds 0.
        Assert.True(Play.Get<Text>("WrongPrice").enabled);
        Assert.Equal("Enter Price of Item!", Play.Text("CalculatorScreen"));
        play.Do("wait 0.2", "click Plus");
        Assert.Equal("0", Play.Text("CalculatorTotal"));
        play.Do("click Key5", "click Plus");
        Assert.False(Play.Get<Text>("WrongPrice").enabled);
        Assert.Equal("5", Play.Text("CalculatorTotal"));
        // Clicking the priced copy sends it to the basket and removes its order slot, after which
        // Total can be pressed.
        play.Do("click Tomato(Clone)", "wait 2");
        Assert.Null(Play.Find("OrderSlot1"));
        Assert.NotNull(Play.Find("BasketFront"));
        Assert.True(SMPOSMachine.Instance.canPressTotal);
    }

    [Fact]
    public void TheUnlockedScannerAddsTheDroppedItemsPriceByItself()
    {
        var play = Level(1, saved: () => PlayerPrefs.SetInt(GameConstants.unlockScannerMachine, 1));
        play.Do("click Tomato", "wait 1", "drag Tomato(Clone) Scanner");
        Assert.Equal("5", Play.Text("CalculatorTotal"));
        Assert.NotNull(Play.Find("ScannerLight"));
        // Scanning the same copy again or dragging the shelf original must not add a second 5 or
        // log an error.
        play.Do("wait 0.5", "drag Tomato(Clone) Scanner", "drag Tomato Scanner");
        Assert.Equal("5", Play.Text("CalculatorTotal"));
        Assert.Equal(0, Engine.Errors);
        play.Do("wait 0.5", "click Tomato(Clone)", "wait 2");
        Assert.Null(Play.Find("OrderSlot1"));

        // Without the saved unlock the scanner adds nothing.
        var locked = Level(1);
        locked.Do("click Tomato", "wait 1", "drag Tomato(Clone) Scanner");
        Assert.Equal("0", Play.Text("CalculatorTotal"));
    }

    [Fact]
    public void CashPaymentTakesTheNotesGivesTheChangePrintsTheReceiptAndPaysTheReward()
    {
        var play = Level(1);
        play.Pick("Tomato", 5);
        play.Do("click Total", "wait 3");
        Assert.Equal("BALANCE : 5", Play.Text("CalculatorScreen"));
        Assert.Contains("[note 10]", play.Do("show CashNote(Clone)"));
        Assert.False(Play.Get<ReturnCurrencyClick>("Note5").enabled);
        // Taking the customer's 10 leaves 5 to return; clicking Note10 leaves it at 5, and only
        // Note5 brings out the receipt.
        play.Do("click CashNote(Clone)", "wait 1");
        Assert.Equal("Return Amount : 5", Play.Text("CalculatorScreen"));
        play.Do("click Note10");
        Assert.Equal(5, CurrencyManager._instance.getReturnCash());
        play.Do("click Note5", "wait 1");
        Assert.Contains("playing receipt out", play.Do("show Receipt"));
        play.Do("click Receipt", "wait 2");
        // Serving within patience pays 30 coins, shown and saved; nine seconds later the second
        // customer has come with a new order.
        Assert.Equal("30", Play.Text("CoinsText"));
        Assert.Equal(30, Play.Pref(GameConstants.totalCoins));
        play.Do("wait 9");
        Assert.Equal("2", Play.Text("CustomersEntered"));
        Assert.NotEmpty(Play.Order());
    }

    [Fact]
    public void ACustomerKeptWaitingPaysHalfTheReward()
    {
        var play = Level(1);
        // After 21 seconds of waiting the customer's sprite turns to waiting, and serving then
        // pays 15, half the full 30.
        play.Do("wait 21");
        Assert.Equal("farmer waiting", Play.Sprite("Customer"));
        play.Serve();
        Assert.Equal(15, Play.Pref(GameConstants.totalCoins));
    }

    [Fact]
    public void CardPaymentIsSwipedTypedAndPrintsTheReceipt()
    {
        var play = Level(1, 2, () => PlayerPrefs.SetInt(GameConstants.unlockCrediteCardMachine, 1));
        play.Pick("Tomato", 5);
        play.Do("click Total", "wait 3");
        Assert.NotNull(Play.Find("CreditCard(Clone)"));
        play.Do("click CreditCard(Clone)", "wait 3");
        Assert.Equal("card machine front", Play.Sprite("CardMachine"));
        play.Do("click CardKey9");
        Assert.True(Play.Get<Text>("CardWrong").enabled);
        // OK after the wrong digit is expected to clear the entry, since the screen then shows 5
        // alone.
        play.Do("click CardOK", "click CardKey5");
        Assert.Equal("5", Play.Text("CardScreen"));
        play.Do("click CardOK");
        Assert.Contains("playing receipt out", play.Do("show CardReceipt"));
        play.Do("click CardReceipt", "wait 2");
        Assert.Equal(30, Play.Pref(GameConstants.totalCoins));
    }

    [Fact]
    public void ACustomerOutOfPatienceLeavesAngryTheCounterIsClearedAndTheNextComes()
    {
        var play = Level(1);
        // Patience runs out at about 40 seconds: the customer turns angry, a second later the
        // counter is empty, and nine seconds after that the next customer enters, with nobody
        // counted as served.
        play.Do("click Tomato", "wait 1", "wait 39");
        Assert.Equal("farmer angry", Play.Sprite("Customer"));
        play.Do("wait 1");
        Assert.Null(Play.Find("Tomato(Clone)"));
        Assert.Null(Play.Find("Calculator"));
        Assert.Null(Play.Find("Basket"));
        play.Do("wait 9");
        Assert.Equal("2", Play.Text("CustomersEntered"));
        Assert.Equal(0, Game.serveCustomers);
        Assert.Equal(1, Game.customerCounter);

        // The first payment of the scene is a card, handed over when the patience runs out.
        var card = Level(1, 2, () => PlayerPrefs.SetInt(GameConstants.unlockCrediteCardMachine, 1));
        card.Pick("Tomato", 5);
        card.Do("click Total", "wait 3");
        Assert.NotNull(Play.Find("CreditCard(Clone)"));
        // Running out of patience also takes the card away, without engine errors.
        card.Do("wait 40");
        Assert.Null(Play.Find("CreditCard(Clone)"));
        card.Do("wait 9");
        Assert.Equal("2", Play.Text("CustomersEntered"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void LevelEndShowsStarsCoinsAndTheCompleteDialogue()
    {
        var play = Level(1);
        play.FinishLevel();
        // Stars are saved under levelStar with the level number appended, and all three stars play
        // their pop animation.
        Assert.Equal(3, Play.Pref(GameConstants.levelStar + 1));
        Assert.All(new[] { "Star1", "Star2", "Star3" }, s => Assert.Contains("playing star pop", play.Do("show " + s)));
        Assert.Equal("3/3", Play.Text("CompleteCustomers"));
        Assert.Equal(Play.Pref(GameConstants.totalCoins).ToString(), Play.Text("CompleteCoins"));
        // The whole level is expected to earn at least 60 coins, against 30 for one customer
        // served in time.
        Assert.True(Play.Pref(GameConstants.totalCoins) >= 60);
    }
}
