/*
 * Drives single game components by building small object trees in code, advancing simulated time
 * and reading back objects, texts, saved values and the captured log. xUnit makes a new instance
 * per test, so the constructor's redirect of Engine.Out and its engine reset give each test a
 * clean log and world. Build runs a construction lambda inside Engine.Build and then a zero-second
 * frame; Boutique uses it to assemble a whole shop around one GameBoutiqueManager. Later tests
 * instead start a level through Play and attach extra components to its objects.
 */
using System.Collections.Generic;
using System.IO;
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Kit;

// The components that no scene of the game holds, on objects as a scene would hold
// them, driven through their own messages and public calls.
public class ComponentTests
{
    /// <summary>
    /// The checks search this for expected lines and for the absence of error lines.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public ComponentTests()
    {
        Engine.Out = log;
        Engine.Reset(1);
    }

    static void Frames(float seconds) => Engine.Run(seconds);

    /// <summary>
    /// Engine.Build takes an action, so the result leaves through the captured local; the
    /// zero-second frame gives the new objects one frame before the test uses them.
    /// </summary>
    static T Build<T>(System.Func<T> build)
    {
        T made = default;
        Engine.Build(() => made = build());
        Engine.Frame(0);
        return made;
    }

    static global::Item ShopItem(string name, GameObject parent, GameBoutiqueManager gm) =>
        Add<global::Item>(Picture(name, parent, name), i => { i.gameManager = gm; i.isClickable = false; });

    /// <summary>
    /// Category and mode are saved before building; the tests expect category 0 to turn on BabyPart
    /// with three baby items in its pool, and category 1 with mode 1 to show the cashier with the
    /// single kids item.
    /// </summary>
    GameBoutiqueManager Boutique(int category, int mode)
    {
        PlayerPrefs.SetInt(GameConstants.categoryNumber, category);
        PlayerPrefs.SetInt(GameConstants.modeNumber, mode);
        return Build(() =>
        {
            MenuScene.BuildSoundManager();
            Add<UnlockMachines>(Obj("Machines"));
            var tutorial = Obj("Tutorial");
            Add<Tutorial>(tutorial, t =>
            {
                t.hand = Obj("Hand", tutorial);
                t.dummy = Obj("Dummy", tutorial);
                t.tutrialImages = Art("tutorial on", "tutorial off");
                t.turialImagel = Picture(Obj("TutorialToggle"), "tutorial on");
            });
            var gm = Add<GameBoutiqueManager>(Obj("Boutique"));
            gm.activePartOfMode = new[] { Obj("BabyPart", null, false), Obj("KidsPart", null, false) };
            gm.cashierModule = Obj("Cashier", null, false);
            var shelf = Obj("Shelf");
            gm.babySelectionArray = new[] { ShopItem("Bib", shelf, gm).gameObject, ShopItem("Rattle", shelf, gm).gameObject, ShopItem("Socks", shelf, gm).gameObject };
            gm.kidsSelectionArray = new[] { ShopItem("Ball", shelf, gm).gameObject };
            // Inactive template: once items are sent to the belt, each has a tag as its first
            // child whose own first child is this label, reading the price.
            gm.priceTag = Picture("Tag", null, "price tag", false);
            Label("TagText", gm.priceTag);
            gm.rateDialogue = Dialogue("Rate", null);
            gm.adButton = Add<Animation>(Obj("AdButton"));
            gm.adButton.AddClip("ad button shake");
            gm.cashCounter = Add<CashCounter>(Picture("Belt", null, "belt 1"), c =>
            {
                c.gameManager = gm;
                c.stopPosition = Obj("BeltStop");
                c.beltImages = Art("belt 1", "belt 2", "belt 3");
            });
            return gm;
        });
    }

    /// <summary>
    /// startGame must draw one or two items, skip the non-free Bib, remove the drawn items from the
    /// pool and never draw one twice.
    /// </summary>
    [Fact]
    public void BoutiqueFillsThePoolOrdersFreeItemsAndRollsTheBeltOneItemAtATime()
    {
        var gm = Boutique(0, 0);
        Assert.True(gm.activePartOfMode[0].activeSelf);
        Assert.False(gm.cashierModule.activeSelf);
        Assert.Equal(3, gm.selectedModeItemsList.Count);
        gm.babySelectionArray[0].GetComponent<global::Item>().isFree = false;
        gm.startGame();
        Assert.InRange(gm.selectedItemsList.Count, 1, 2);
        Assert.DoesNotContain(gm.babySelectionArray[0], gm.selectedItemsList);
        Assert.Equal(3 - gm.selectedItemsList.Count, gm.selectedModeItemsList.Count);
        Assert.Equal(new HashSet<GameObject>(gm.selectedItemsList).Count, gm.selectedItemsList.Count);

        // Two extra items stand for the order sent to the belt; the short wait gives them a frame
        // before their click, hand and trolley fields are filled in.
        var counter = Obj("Counter");
        var first = ShopItem("Hat", counter, gm);
        var second = ShopItem("Cap", counter, gm);
        Frames(0.1f);
        foreach (var item in new[] { first, second })
        {
            item.itemOnCashCounterClickable = true;
            item.parent = new[] { Obj("Hands"), Obj("Trolley") };
            item.trollyPositions = new[] { Obj("TrolleyIn"), Obj("TrolleyDown") };
        }
        gm.addTagAndSendItemsToCashCounter(counter);
        Assert.Equal("$" + first.priceOfItem, first.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(first.priceOfItem + second.priceOfItem, gm.cashCounter.totalPriceOfItems);
        var secondStart = second.transform.position;
        // After 2.1 seconds the first item is at the stop, the second has not moved and one
        // remains in the belt list, so the belt carries one item at a time.
        Frames(2.1f);
        Assert.Equal(gm.cashCounter.stopPosition.transform.position, first.transform.position);
        Assert.Equal(secondStart, second.transform.position);
        Assert.Single(gm.cashCounter.items);

        // Two clicks on the waiting item move it under Hands; within half a second the belt starts
        // the next one, and two seconds later the first is destroyed.
        Engine.Click(first.gameObject);
        Engine.Click(first.gameObject);
        Assert.Equal("Hands", first.transform.parent.name);
        Frames(0.5f);
        Assert.NotEqual(secondStart, second.transform.position);
        Frames(2);
        Assert.True(first == null);
        Assert.DoesNotContain("error", log.ToString());
        Frames(50);
        Assert.Equal("ad button shake", gm.adButton.playing);
    }

    [Fact]
    public void BoutiqueModeShowsTheCashierAShelfClickIsRaisedAndRatingAndAdButtonWork()
    {
        // Category 1 with mode 1 shows the cashier and pools only the ball; once made clickable, a
        // click on it must raise Shelf.onMachineClicked with the item and its destination index
        // and play the pick sound.
        var gm = Boutique(1, 1);
        Assert.True(gm.cashierModule.activeSelf);
        Assert.Single(gm.selectedModeItemsList);
        var ball = gm.kidsSelectionArray[0];
        ball.GetComponent<global::Item>().isClickable = true;
        ball.GetComponent<global::Item>().destinitionIndex = 4;
        (GameObject, int) raised = default;
        Shelf.MachineEvent seen = (o, i) => raised = (o, i);
        // The event is static, so the handler is detached in finally even if the click throws,
        // keeping it out of later tests.
        Shelf.onMachineClicked += seen;
        try { Engine.Click(ball); }
        finally { Shelf.onMachineClicked -= seen; }
        Assert.Equal((ball, 4), raised);
        Assert.Equal("pick items", SoundManager._instance.soundSource.lastOneShot.name);

        // Half a second after the rating dialogue is called the game is paused; liking logs the
        // store address, and the dialogue closes half a second later.
        gm.callRateDialogue();
        Frames(0.5f);
        Assert.Equal(0, Time.timeScale);
        gm.clickOnLikeButton();
        Assert.Contains("open address: https://play.google.com/store/apps/details?id=", log.ToString());
        Frames(0.5f);
        Assert.False(gm.rateDialogue.activeSelf);
        gm.clickOnAdButton();
        Assert.Contains("ads: ad 1 shown", log.ToString());
    }

    [Fact]
    public void TheGlobalItemIsNamedPricedAndCopiedWhenReached()
    {
        var gm = Boutique(0, 0);
        var item = gm.babySelectionArray[1].GetComponent<global::Item>();
        Assert.Equal("Rattle", item.nameOfItem);
        Assert.InRange(item.priceOfItem, 5, 14);
        // With a one-second wait the copy is still missing at 0.5 seconds and present by 1.1,
        // carrying the (Clone) suffix that Instantiate gives.
        item.waitForNecessaryThingsDone = 1;
        gm.playerReachedOnDestinition(item.gameObject);
        Frames(0.5f);
        Assert.Null(item.itemClone);
        Frames(0.6f);
        Assert.Equal("Rattle(Clone)", item.itemClone.name);
    }

    [Fact]
    public void CustomerLabelsCountAndTheCustomerManagerFoldsNumbersAndHandsCallsOn()
    {
        var labels = Build(() =>
        {
            var count = Add<CustomerCount>(Obj("Count"), c => { c.totalCustomer = Label("Total", null); c.customerCount = Label("Served", null); });
            // Entered starts at 9 so that the later 0 shows CustomerUI resets it on start.
            var ui = Add<CustomerUI>(Obj("CustomerUI"), c => { c.customerEnterText = Label("Entered", null, "9"); c.customerTotalText = Label("All", null); });
            return (count, ui);
        });
        labels.count.assignTotalCustomer(10);
        labels.count.assignCustomerCount(3);
        Assert.Equal("10", labels.count.totalCustomer.text);
        // The slash sits after the served count and before the UI's total, so the pairs read 3/10
        // and 2/5.
        Assert.Equal("3/", labels.count.customerCount.text);
        Assert.Equal("0", labels.ui.customerEnterText.text);
        labels.ui.setTotalcustomers(5);
        labels.ui.updateCustomer();
        labels.ui.updateCustomer();
        Assert.Equal("/5", labels.ui.customerTotalText.text);
        Assert.Equal("2", labels.ui.customerEnterText.text);

        var play = new Play();
        play.StartLevel(1);
        var gm = Play.Get<GameManager>("GameManager");
        var scenes = new List<Customer> { gm.customer };
        for (int i = 0; i < 3; i++) scenes.Add(Object.Instantiate(gm.customer.gameObject, Vector3.zero, Quaternion.identity).GetComponent<Customer>());
        var manager = Add<CustomerManager>(Obj("Customers"), m => { m.gameManager = gm; m.customerList = new List<Customer>(scenes); });
        // After a frame every customer has moved from customerList into customers; the sets
        // compare them without regard to order.
        play.Do("wait 0.1");
        Assert.Empty(manager.customerList);
        Assert.Equal(new HashSet<Customer>(scenes), new HashSet<Customer>(manager.customers));

        manager.customers[1].gameObject.SetActive(false);
        // With four customers, 9 is expected to wrap to index 1, and 4 and 8 to index 0.
        manager.sendCustomer(9, new List<GameObject> { Play.Find("Tomato") });
        Assert.True(manager.customers[1].gameObject.activeSelf);
        manager.changeStateToHappy(4);
        Assert.Equal(1, manager.customers[0].customerState);
        manager.changeStateToNormal(8);
        Assert.Equal(0, manager.customers[0].customerState);
        // A reward of 12.9 leaves 12 saved coins on this fresh level, so the fraction is dropped.
        manager.giveRewardAndUpdateUI(12.9f);
        Assert.Equal(12, Play.Pref(GameConstants.totalCoins));
        manager.customerSevedSendNextCustomer();
        Assert.Equal(1, gm.serveCustomers);
        Assert.Equal(1, gm.customerCounter);
    }

    [Fact]
    public void ADroppedNoteOfTheSlotsValueIsTakenAndCountedAndAnyOtherIsLeft()
    {
        var play = new Play();
        play.StartLevel(1);
        play.Pick("Tomato", 5);
        play.Do("click Total", "wait 3");
        // The customer's note is a 10, as the cash test shows; only the drawer valued 10 should
        // take it, which also enables the 5 return note.
        var note = Play.Find("CashNote(Clone)");
        var fives = Add<RecieveCurrency>(Play.Find("Drawer5"));
        Add<CurrencyValue>(Play.Find("Drawer5"), v => v.currencyValue = 5);
        var tens = Add<RecieveCurrency>(Play.Find("Drawer10"));
        Add<CurrencyValue>(Play.Find("Drawer10"), v => v.currencyValue = 10);
        play.Do(() => fives.recieveceMoney(note), "wait 0.1");
        Assert.True(note != null);
        Assert.False(Play.Get<ReturnCurrencyClick>("Note5").enabled);
        play.Do(() => tens.recieveceMoney(note), "wait 0.1");
        Assert.True(note == null);
        Assert.True(Play.Get<ReturnCurrencyClick>("Note5").enabled);
    }

    [Fact]
    public void AnimationsMoveCycleSweepAndStop()
    {
        var parts = Build(() =>
        {
            // The bird moves between two points over a second and swaps among three sprites every
            // tenth of a second.
            var mover = Add<AnimationScript>(Picture("Bird", null, "bird 1"), a =>
            {
                a.positions = new[] { Obj("From").transform, Obj("To").transform };
                a.spriteToChange = Art("bird 1", "bird 2", "bird 3");
                a.timeToReachPosition = 1;
                a.timeTochangeimage = 0.1f;
            });
            var sections = Add<AnimationOnSectionClick>(Obj("Sections"), s =>
            {
                s.sectionsScroll = Obj("SectionList");
                s.newPosition = Obj("SectionSpot").transform;
                s.levelNumberScroll = Obj("LevelNumbers", null, false);
                s.carSmoke = Obj("Smoke");
                s.modeSelection = Obj("Modes");
                s.levelSelection = Obj("LevelList");
                s.levelSelectionScene = Obj("LevelScene");
            });
            return (mover, sections);
        });
        var bird = parts.mover.gameObject;
        var seen = new HashSet<string>();
        for (int i = 0; i < 15; i++)
        {
            Frames(1 / 30f);
            seen.Add(bird.GetComponent<Image>().sprite.name);
        }
        Assert.Equal(3, seen.Count);
        Assert.NotEqual(parts.mover.positions[0].position, bird.transform.position);
        Frames(0.6f);
        Assert.True((bird.transform.position - parts.mover.positions[0].position).magnitude < (parts.mover.positions[1].position - parts.mover.positions[0].position).magnitude / 5);
        parts.mover.stopAnimation();
        var stopped = (bird.transform.position, bird.GetComponent<Image>().sprite);
        Frames(1);
        Assert.Equal(stopped, (bird.transform.position, bird.GetComponent<Image>().sprite));

        var s = parts.sections;
        // The list should be at three-quarter scale by 0.35 seconds and in place by 0.75, with the
        // level numbers shown and the smoke off only by 1.35.
        s.onSectionClick();
        Frames(0.35f);
        Assert.Equal(0.75f, s.sectionsScroll.transform.localScale.x, 3);
        Frames(0.4f);
        Assert.Equal(s.newPosition.position, s.sectionsScroll.transform.position);
        Assert.False(s.levelNumberScroll.activeSelf);
        Frames(0.6f);
        Assert.True(s.levelNumberScroll.activeSelf);
        Assert.False(s.carSmoke.activeSelf);
        // Smoke and scales are reset by hand, so the mode and play clicks can be seen to hide the
        // smoke at once and rescale the lists within 0.8 seconds.
        s.carSmoke.SetActive(true);
        s.levelSelection.transform.localScale = Vector3.zero;
        s.levelSelectionScene.transform.localScale = Vector3.zero;
        s.modeSelectionClicked();
        s.playBtnClicked();
        Assert.False(s.carSmoke.activeSelf);
        Frames(0.8f);
        Assert.Equal(Vector3.zero, s.modeSelection.transform.localScale);
        Assert.Equal(Vector3.one, s.levelSelection.transform.localScale);
        Assert.Equal(Vector3.one, s.levelSelectionScene.transform.localScale);

        var bar = Build(() => Add<Scrollbar>(Obj("Bar")));
        // Built inactive and switched on afterwards, so the timings below count from SetActive;
        // the bar is expected mid-range at 0.3 seconds and at 0 by 0.7.
        var sweep = Build(() => Add<ScrollerAnimation>(Obj("Sweep", null, false), a => a.bar = bar));
        sweep.gameObject.SetActive(true);
        Frames(0.3f);
        Assert.InRange(bar.value, 0.3f, 0.7f);
        Frames(0.4f);
        Assert.Equal(0, bar.value);
    }

    [Fact]
    public void PinchZoomsTheCameraInBothModesWithinItsBounds()
    {
        var pinch = Build(() => Add<PinchEffect>(Obj("Pinch"), p => p.camera = Add<Camera>(Obj("Camera"), c => { c.orthographic = true; c.orthographicSize = 5; })));
        // The fingers move apart by 2: the distance grows, so the view zooms in.
        Input.SetTouches(new Touch { position = new Vector2(0, 0), deltaPosition = new Vector2(-1, 0) }, new Touch { position = new Vector2(10, 0), deltaPosition = new Vector2(1, 0) });
        Frames(0.01f);
        // The fingers stood 8 apart before this frame and stand 10 apart now: a gain of 2 takes
        // the size from 5 to 4, half a unit of size per unit of distance.
        Assert.Equal(4, pinch.camera.orthographicSize, 3);
        Frames(0.3f);
        // The touches stay set, so the pinch repeats each frame until the size stops at its floor
        // of 0.1.
        Assert.Equal(0.1f, pinch.camera.orthographicSize, 3);
        pinch.camera.orthographic = false;
        // Closing in: the fingers were 12 apart before and are 10 now, so a loss of 2 widens the
        // view by one degree, from 60 to 61.
        Input.SetTouches(new Touch { position = new Vector2(0, 0), deltaPosition = new Vector2(1, 0) }, new Touch { position = new Vector2(10, 0), deltaPosition = new Vector2(-1, 0) });
        Frames(0.01f);
        Assert.Equal(61, pinch.camera.fieldOfView, 3);
        Frames(10);
        // The same pinch stops at a ceiling of 179.9 degrees, and a single touch then changes
        // nothing.
        Assert.Equal(179.9f, pinch.camera.fieldOfView, 3);
        Input.SetTouches(new Touch());
        Frames(0.1f);
        Assert.Equal(179.9f, pinch.camera.fieldOfView, 3);
    }

    [Fact]
    public void ExampleScriptGoesThroughTheStandIns()
    {
        var example = Build(() => Add<exampleScript>(Obj("Example")));
        // Each call is expected to leave its line in the log, from a cancelled purchase to the
        // sign-in notices.
        example.purchaseIAppItem();
        example.showBanner();
        example.hideBanner();
        example.showExitAd();
        example.showRewardedVideo();
        example.showPauseAd();
        example.showGamePlayAd();
        example.showMainMenu();
        example.logEvent();
        example.sendFeedbackEmail();
        example.rateApp();
        example.showAcievements();
        example.showLeaderboard();
        var said = log.ToString();
        Assert.Contains("not paid", said);
        Assert.Contains("Purchase Cancelled with SKU::", said);
        Assert.Contains("ads: exit ad shown", said);
        Assert.Contains("Rewarded Video Ad Shown", said);
        Assert.Contains("ads: ad 3 shown", said);
        Assert.Contains("ads: ad 2 shown", said);
        Assert.Contains("ads: rating page opened", said);
        Assert.Contains("sign-in: not signed in, no achievements shown", said);
        Assert.Contains("sign-in: not signed in, no leaderboard shown", said);
        // Once the example is destroyed and a frame passes, a rewarded video must no longer reach
        // its handler; Substring keeps only the log text written after the checks above.
        Object.Destroy(example.gameObject);
        Frames(0.1f);
        ConsoliGSSUtills.showRewardedVideo();
        Assert.DoesNotContain("Rewarded Video Ad Shown", log.ToString().Substring(said.Length));
    }
}
