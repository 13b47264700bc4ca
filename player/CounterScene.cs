// Scene 1, the shop counter where a level is played, built as the engine would build it from the
// scene asset: every object, child order and Inspector value that the scripts read.
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the counter scene in one pass: it creates each object, attaches the game's components and
/// fills their fields. Every helper puts a new object after its parent's existing children, so the
/// order of the calls fixes the child indexes. Moving a line can change which child a script finds
/// at a given index.
/// </summary>
static class CounterScene
{
    /// <summary>The shelf items, by index as the levels name them, with their category.</summary>
    public static readonly (string name, int category)[] Items =
    {
        ("Tomato", 0), ("Carrot", 0), ("Potato", 0), ("Cabbage", 0),
        ("Milk", 1), ("Cheese", 1), ("Eggs", 1), ("Butter", 1),
        ("Wheat", 2), ("Corn", 2), ("Rice", 2), ("Beans", 2),
    };

    /// <summary>
    /// Categories and Types are parallel: index c in each is the same category. Categories.Length
    /// sizes all four category arrays of the item manager, so a new category needs an entry in both
    /// arrays.
    /// </summary>
    static readonly string[] Categories = { "Vegetables", "Dairy", "Seeds" };
    static readonly TypeOfItem[] Types = { TypeOfItem.Vegitbales, TypeOfItem.Dairy, TypeOfItem.Seeds };
    /// <summary>
    /// Face values of the drawer notes, smallest first. Drawer slot n holds NoteValues[n], and
    /// currency.currencyImages lists its sprites in the same order, so the two must change
    /// together.
    /// </summary>
    static readonly double[] NoteValues = { 1, 2, 5, 10, 20, 50, 100 };

    public static void Build()
    {
        Add<Camera>(Obj("MainCamera"), c => c.orthographic = true);
        var canvas = Obj("Canvas");
        var gm = Add<GameManager>(Obj("GameManager", canvas));
        var itemManager = Add<ItemManager>(Obj("ItemManager", canvas));
        var tableCounter = Add<TableCounter>(Obj("TableCounter", canvas));
        var unlocking = Add<UnlockingItemManager>(Obj("UnlockingItemManager", canvas));
        var uiManager = Add<UiManager>(Obj("UiManager", canvas));
        var complete = Add<GameComplete>(Obj("GameComplete", canvas));
        // Kept as a bare object because its animation and its Robot and Candy children are added
        // further down.
        var powerUpObject = Obj("PowerUp", canvas);
        var powerUp = Add<PowerUp>(powerUpObject);
        // Dialogue returns the panel, and the panel's overlay parent starts inactive, so the shop
        // stays hidden until that overlay is activated.
        var shopDialogue = Dialogue("ShopDialogue", canvas);
        // This scene gives the shop its game manager; MenuScene builds its shop without one.
        // BuildShop then adds the buttons, and here the close button calls the power-up's shop
        // close handler.
        var shop = Add<Shop>(shopDialogue, s => s.gameManager = gm);
        MenuScene.BuildShop(shop, shopDialogue, powerUp.clickOnCrossButtonOfShop);

        // The shelves: three categories with their tabs, and the items that the levels unlock.
        var shelves = Obj("Shelves", canvas);
        // Created inactive and shared, because every item's unlock component gets this same
        // particle object.
        var particles = Obj("UnlockParticles", canvas, false);
        itemManager.gameManager = gm;
        itemManager.itemsCat = new GameObject[Categories.Length];
        itemManager.cateButtons = new GameObject[Categories.Length];
        itemManager.clickButtonsOfCat = new Sprite[Categories.Length];
        itemManager.notClickButtonOfCat = new Sprite[Categories.Length];
        for (int c = 0; c < Categories.Length; c++)
        {
            // The loop variable c is one variable for all iterations, so the tab handler captures
            // this copy. Capturing c itself would pass 3 at click time, which is out of range for
            // the category arrays.
            int category = c;
            // Only the first shelf starts active, and only its tab starts with the "on" sprite.
            // For example, c = 1 gives an inactive "DairyShelf" and the sprite "dairy tab off".
            // Both the on and off sprites are kept for every category.
            itemManager.itemsCat[c] = Obj(Categories[c] + "Shelf", shelves, c == 0);
            itemManager.cateButtons[c] = Button(Categories[c] + "Tab", shelves, () => itemManager.clickOnCategory(category), Categories[c].ToLower() + " tab" + (c == 0 ? " on" : " off"));
            itemManager.clickButtonsOfCat[c] = Art(Categories[c].ToLower() + " tab on");
            itemManager.notClickButtonOfCat[c] = Art(Categories[c].ToLower() + " tab off");
        }
        itemManager.items = new FarmCashier.Item[Items.Length];
        unlocking.objectsToUnlock = new GameObject[Items.Length];
        for (int i = 0; i < Items.Length; i++)
        {
            var (name, category) = Items[i];
            int index = i;
            // The item sits under its category's shelf and starts inactive.
            var go = Obj(name, itemManager.itemsCat[category], false);
            // Shelf art is tinted gray and takes no raycasts; a BoxCollider2D is added on the same
            // object.
            Add<Image>(go, im => { im.sprite = Art(name.ToLower()); im.color = Color.gray; im.raycastTarget = false; });
            Add<BoxCollider2D>(go);
            itemManager.items[i] = Add<FarmCashier.Item>(go, it =>
            {
                it.itemManager = itemManager;
                it.spriteOfItem = Art(name.ToLower() + " on counter");
                it.spriteForOrderBox = Art(name.ToLower() + " ordered");
                it.nameOfItem = name;
                // Prices grow with the index: Tomato at index 0 costs 5, and Beans at index 11
                // costs 16. Add runs this setter at once, so index still holds this item's value.
                it.priceOfItem = 5 + index;
                it.canMakeClone = true;
                it.isLocked = true;
                it.typeOfITem = Types[category];
            });
            var unlock = Add<UnlokingItem>(go, u =>
            {
                u.unlockingItemManager = unlocking;
                u.objectToUnlock = go;
                u.particles = particles;
                // Unlock costs also grow with the index: 20 for Tomato and 130 for Beans (20 + 10
                // × 11). Only indexes 0 to 2 (Tomato, Carrot and Potato) unlock automatically.
                // These are the same three items that level 1 lists in MenuScene.BuildLevel.
                u.itemOfPrice = 20 + 10 * index;
                u.isUnlockAutometically = index < 3;
                u.parentNumber = category;
            });
            // The lock is a button child of the item with the "lock" sprite, and it calls this
            // item's own unlock component.
            Button(name + "Lock", go, unlock.clickOnLockToUnlockItem, "lock");
            unlocking.objectsToUnlock[i] = go;
        }
        itemManager.parentOfItems = Obj("CounterItems", canvas);
        // The four basket spots are kept in this fixed order for the item manager to index.
        itemManager.positionsOfBasket = new[] { Obj("BasketSpot0", canvas).transform, Obj("BasketSpot1", canvas).transform, Obj("BasketSpot2", canvas).transform, Obj("BasketSpot3", canvas).transform };
        // The price tag starts hidden, and the label made next becomes its child 0.
        itemManager.priceTag = Picture("PriceTag", canvas, "price tag", false);
        Label("PriceTagText", itemManager.priceTag);

        // The counter and its basket.
        tableCounter.gameManager = gm;
        tableCounter.positionOncounter = Obj("CounterSpot", canvas).transform;
        // In parentOfBasket, index 0 is the counter and index 1 is the hand; the basket starts
        // inactive under index 0. positionsOfBasket holds three spots in the order counter, hand,
        // away.
        tableCounter.parentOfBasket = new[] { Obj("BasketOnCounter", canvas).transform, Obj("BasketInHand", canvas).transform };
        tableCounter.positionsOfBasket = new[] { Obj("BasketCounterSpot", canvas).transform, Obj("BasketHandSpot", canvas).transform, Obj("BasketAwaySpot", canvas).transform };
        tableCounter.basket = Obj("Basket", tableCounter.parentOfBasket[0].gameObject, false);
        Picture("BasketFront", tableCounter.basket, "basket");

        // The cashier machine (child 0 its receipt) and the calculator.
        var cashierMachine = Picture("CashierMachine", canvas, "cashier machine");
        // The receipt is made before any other child so it stays child 0 of the cashier machine.
        // The screen label and ReceiptHome are added under the machine later and come after it.
        var cashReceipt = Picture("Receipt", cashierMachine, "receipt", false);
        Add<Animation>(cashReceipt).AddClip("receipt out");
        var calculator = Picture("Calculator", canvas, "calculator", false);
        // Half scale, and hidden at start.
        calculator.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // The setter runs inside Add before pos is assigned, so the labels are made here. The keys
        // below are wired afterwards, once pos exists. The wrong-price text starts disabled.
        var pos = Add<SMPOSMachine>(calculator, m =>
        {
            m.totalPrice = Label("CalculatorTotal", calculator, "0");
            m.enteredPrice = Label("CalculatorScreen", calculator, "0");
            m.cashierMachineText = Label("CashierScreen", cashierMachine);
            m.wrongText = Label("WrongPrice", calculator, "Wrong price!");
            m.wrongText.enabled = false;
        });
        // Each key button captures its own key string. A handler capturing d instead would see 10
        // by the time any key is clicked.
        for (int d = 0; d <= 9; d++)
        {
            string key = d.ToString();
            Button("Key" + key, calculator, () => pos.ButtonPressed(key));
        }
        // The operator codes 1, 14 and 3 go to OperatorPressed as written. Plus and Total are kept
        // on the machine, while Clear is reachable only through its button.
        pos.plusButton = Button("Plus", calculator, () => pos.OperatorPressed(1));
        pos.equalToButton = Button("Total", calculator, () => pos.OperatorPressed(14));
        Button("Clear", calculator, () => pos.OperatorPressed(3));

        // The customer: order bubble (child 0 its slots), patience bar under its parent, positions.
        var customerObject = Picture("Customer", canvas, "customer", false);
        // The bubble is the customer's child 0 and holds OrderSlots as its own child 0. Under it
        // are three OrderItem slots that start hidden and without a sprite.
        var bubble = Picture("OrderBubble", customerObject, "order bubble", false);
        var slots = Obj("OrderSlots", bubble);
        for (int k = 1; k <= 3; k++) Add<OrderItem>(Picture("OrderSlot" + k, slots, null, false));
        // Patience is the customer's child 1 and starts inactive, so the bar made under it stays
        // hidden until Patience is activated.
        var patience = Obj("Patience", customerObject, false);
        var customer = Add<Customer>(customerObject, c =>
        {
            c.gameManager = gm;
            c.caption = bubble;
            c.patienceBar = Picture("PatienceBar", patience, "patience bar");
            // The three positions are in the order at counter, exit, spawn.
            c.playerPositions = new[] { Obj("CustomerAtCounter", canvas), Obj("CustomerExit", canvas), Obj("CustomerSpawn", canvas) };
            // Five characters, each with three sprites in the fixed order happy, waiting, angry.
            c.expression1 = Art("farmer happy", "farmer waiting", "farmer angry");
            c.expression2 = Art("grandpa happy", "grandpa waiting", "grandpa angry");
            c.expression3 = Art("girl happy", "girl waiting", "girl angry");
            c.expression4 = Art("lady happy", "lady waiting", "lady angry");
            c.expression5 = Art("boy happy", "boy waiting", "boy angry");
            c.reward = 30;
        });

        // The card machine with its keys, screen and receipt.
        var cardMachineObject = Picture("CardMachine", canvas, "card machine side");
        // Scaled to 0.3 and, unlike the calculator, active from the start. Its starting sprite is
        // the side view, the same art as slideView.
        cardMachineObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        var cardMachine = Add<CreditCardMachine>(cardMachineObject, m =>
        {
            m.lowerLayer = Obj("SwipeBottom", cardMachineObject);
            m.upperLayer = Obj("SwipeTop", cardMachineObject);
            m.wrongText = Label("CardWrong", cardMachineObject, "Wrong amount!");
            m.wrongText.enabled = false;
            m.enterAmountText = Label("CardEnterAmount", cardMachineObject, "Enter the amount");
            m.enterAmountText.enabled = false;
            m.screenText = Label("CardScreen", cardMachineObject);
            m.machinePosition = Obj("CardMachineHome", canvas);
            m.frontView = Art("card machine front");
            m.slideView = Art("card machine side");
        });
        // Each key keeps its own copy of the digit string, as with the calculator keys.
        for (int d = 0; d <= 9; d++)
        {
            string key = d.ToString();
            Button("CardKey" + key, cardMachineObject, () => cardMachine.digitEntered(key));
        }
        // OK goes to comparePrice, and Clear goes straight to clearButtonOfCreditCard.
        cardMachine.okButton = Button("CardOK", cardMachineObject, cardMachine.comparePrice);
        Button("CardClear", cardMachineObject, cardMachine.clearButtonOfCreditCard);

        // The currency manager: child 0 the drawer, slots 1 to 100 each holding its note.
        var currencyObject = Obj("CurrencyManager", canvas);
        var currency = Add<CurrencyManager>(currencyObject);
        // The drawer is made first so it is the currency object's child 0. It starts inactive,
        // which hides every slot and note under it.
        var drawer = Obj("Drawer", currencyObject, false);
        var drawerSlots = new GameObject[NoteValues.Length];
        for (int n = 0; n < NoteValues.Length; n++)
        {
            double value = NoteValues[n];
            // Each slot is named by its value, for example "Drawer5" and "Note5" for 5. The note
            // under the slot carries that value, and the slot is its positionObject.
            var slot = drawerSlots[n] = Picture("Drawer" + value, drawer, "drawer slot");
            var note = Picture("Note" + value, slot, "note " + value);
            Add<CurrencyValue>(note, v => v.currencyValue = value);
            Add<ReturnCurrencyClick>(note, r => { r.currencyManager = currency; r.positionObject = slot; });
        }
        // The card receipt starts hidden. Both receipts get a RecieptClick with the shared
        // currency manager but their own home object.
        cardMachine.CashRecipt = Picture("CardReceipt", cardMachineObject, "receipt", false);
        Add<RecieptClick>(cardMachine.CashRecipt, r => { r.currencyManager = currency; r.positionObject = Obj("CardReceiptHome", cardMachineObject); });
        Add<Animation>(cardMachine.CashRecipt).AddClip("receipt out");
        Add<RecieptClick>(cashReceipt, r => { r.currencyManager = currency; r.positionObject = Obj("ReceiptHome", cashierMachine); });

        // The purse: 0 opening, 1 note template, 2 and 3 way points, 4 card template.
        var purse = Picture("Purse", canvas, "purse", false);
        // Scaled to 0.2 and hidden. Its five children must be made in the order below to keep
        // their indexes.
        purse.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Add<ReturnCurrency>(purse);
        Add<RecieveRecipt>(purse);
        Picture("PurseOpen", purse, "open purse");
        // Both templates start inactive with their Image disabled. The note template's
        // CurrencyValue is left unset, and its positionObject is the drawer.
        var noteTemplate = Picture("CashNote", purse, "note", false);
        noteTemplate.GetComponent<Image>().enabled = false;
        Add<CurrencyValue>(noteTemplate);
        Add<RecieveCurrencyClick>(noteTemplate, r => r.positionObject = drawer);
        Obj("PurseWay1", purse);
        Obj("PurseWay2", purse);
        var cardTemplate = Picture("CreditCard", purse, "card", false);
        cardTemplate.GetComponent<Image>().enabled = false;
        Add<CreditCardClick>(cardTemplate, c => c.creditCardMachine = cardMachine);
        currency.gameManager = gm;
        // Seven sprites in NoteValues order, so sprite n matches the note in drawer slot n.
        currency.currencyImages = Art("note 1", "note 2", "note 5", "note 10", "note 20", "note 50", "note 100");
        currency.creditCardImage = Art("credit card");
        currency.purse = purse;
        // The two purse positions are out, then away.
        currency.pursePositions = new[] { Obj("PurseOut", canvas), Obj("PurseAway", canvas) };
        currency.parent = Obj("Money", canvas);
        currency.cashierMachine = cashierMachine;
        currency.currencyNotesPositions = drawerSlots;
        // The currency manager holds the real machine object, while GameManager is given the icon
        // further down.
        currency.creditCardMachine = cardMachineObject;
        currency.creditCardMachinePosition = Obj("CardMachineSwipeSpot", canvas);

        // The scanner (child 0 its light) and the card machine's icon, each locked until bought.
        var scanner = Picture("Scanner", canvas, "scanner");
        // The scanner and the card icon both start at half alpha, and the scanner's collider
        // starts disabled.
        scanner.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        Picture("ScannerLight", scanner, "scanner light", false);
        // ScannerLight is made before Machine adds the lock, so the light stays child 0 and the
        // lock becomes child 1. On the card icon, the lock is child 0.
        Add<Scanner>(scanner, s => { s.isunlocked = true; s.gameManager = gm; });
        Add<BoxCollider2D>(scanner).enabled = false;
        var cardIcon = Picture("CardMachineIcon", canvas, "card machine icon");
        cardIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        // Each call builds a separate UnlockMachines with its own cost: 60 coins for the scanner
        // and 30 for the card machine. The selector picks which OK handler of that new component
        // the dialogue's OK button calls.
        Machine(canvas, scanner, "Scanner", 60, m => m.clickOnScannerOK);
        Machine(canvas, cardIcon, "CardMachine", 30, m => m.clickOnOK);

        // Unlocking items.
        unlocking.unlockItemDialogue = Dialogue("UnlockItemDialogue", canvas);
        unlocking.priceText = Label("UnlockItemPrice", unlocking.unlockItemDialogue);
        unlocking.totalPriceText = Label("UnlockItemCoins", unlocking.unlockItemDialogue);
        unlocking.shopDialogue = shopDialogue;
        // Both managers get the same shelf array object, so an element changed through one is seen
        // by the other.
        unlocking.parentOfITems = itemManager.itemsCat;
        Button("UnlockOK", unlocking.unlockItemDialogue, unlocking.clickOnOkButton);
        Button("UnlockNotNow", unlocking.unlockItemDialogue, unlocking.clickOnNotNowButton);

        // Power-ups: child 0 the robot, child 1 the candy with its animation.
        Add<Animation>(powerUpObject).AddClip("robot works");
        // Robot is made before Candy so that Robot is child 0 and Candy is child 1.
        Button("Robot", powerUpObject, powerUp.refreshTime);
        Add<Animation>(Button("Candy", powerUpObject, powerUp.stopTime)).AddClip("candy works");
        powerUp.customer = customer;
        // Refreshing time costs 20 coins and the candy costs 15.
        powerUp.costOfRefreshTime = 20;
        powerUp.costOfCandy = 15;
        powerUp.candyImages = Art("candy 1", "candy 2");
        powerUp.particles = Add<ParticleSystem>(Obj("TimeParticles", canvas, false));
        powerUp.dialogue = Dialogue("PowerUpDialogue", canvas);
        powerUp.priceText = Label("PowerUpPrice", powerUp.dialogue);
        powerUp.totalText = Label("PowerUpCoins", powerUp.dialogue);
        powerUp.shop = shopDialogue;
        Button("PowerUpOK", powerUp.dialogue, powerUp.clickOnOK);
        Button("PowerUpNotOK", powerUp.dialogue, powerUp.clickOnNotOk);

        // The target screen, the coins (child 0 its text) and the customer count.
        uiManager.gameManager = gm;
        uiManager.targetScreen = Dialogue("TargetScreen", canvas);
        uiManager.levelTextNumber = Label("TargetLevel", uiManager.targetScreen);
        uiManager.totalCustomerText = Label("TargetCustomers", uiManager.targetScreen);
        uiManager.targetCustomerText = Label("TargetGoal", uiManager.targetScreen);
        uiManager.totalTimeText = Label("TargetCoins", uiManager.targetScreen);
        Button("PlayLevel", uiManager.targetScreen, uiManager.clickOnPlayButton);
        Button("TargetHome", uiManager.targetScreen, uiManager.clickOnHomeButton);
        var coinsObject = Obj("Coins", canvas);
        // CoinsText is made before the Coins component so it is child 0. The particles added in
        // the setter come after it.
        Label("CoinsText", coinsObject, "0");
        uiManager.coins = Add<Coins>(coinsObject, c =>
        {
            c.coinsAnimation = Add<Animation>(coinsObject);
            c.coinsAnimation.AddClip("coins bounce");
            c.coinsParticles = Add<ParticleSystem>(Obj("CoinParticles", coinsObject, false));
        });
        var customerUiObject = Obj("CustomerUI", canvas);
        uiManager.customerUI = Add<CustomerUI>(customerUiObject, c =>
        {
            // The entered count starts at "0", and the total is left empty.
            c.customerEnterText = Label("CustomersEntered", customerUiObject, "0");
            c.customerTotalText = Label("CustomersTotal", customerUiObject);
        });

        // Pause.
        var uiObject = Obj("UI", canvas);
        var pause = Add<UI>(uiObject);
        // The pause dialogue lives on the canvas, not under the UI object, so only the Pause
        // button is a child of the UI object.
        pause.pauseDailogue = Dialogue("PauseDialogue", canvas);
        Button("Pause", uiObject, pause.clickOnPauseButton);
        Button("Resume", pause.pauseDailogue, pause.clickOnResumeButtonOnPause);
        Button("PauseReplay", pause.pauseDailogue, pause.clickOnReplayLevel);
        Button("PauseHome", pause.pauseDailogue, pause.clickOnHomeButton);
        var musicButton = Button("PauseMusic", pause.pauseDailogue, pause.clickOnMusicToogleButton);
        var soundButton = Button("PauseSound", pause.pauseDailogue, pause.clickOnSoundToogleButton);
        // Image 0 is music and image 1 is sound. The sprites come in pairs per image: music on,
        // music off, sound on, sound off.
        pause.soundAndMusicImages = new[] { musicButton.GetComponent<Image>(), soundButton.GetComponent<Image>() };
        pause.soundAndMusicSprites = Art("music on", "music off", "sound on", "sound off");

        // Level complete and level failed.
        var results = Obj("ResultOverlay", canvas, false);
        complete.gameManager = gm;
        complete.levelCompleteDialogue = Picture("LevelComplete", results, "level complete panel", false);
        complete.levelFailDialogue = Picture("LevelFail", results, "level failed panel", false);
        complete.starImages = new Image[3];
        // The three stars start with their image disabled and a "star pop" clip. They are made
        // before the labels and buttons, so they are the first three children of the complete
        // panel.
        for (int s = 0; s < 3; s++)
        {
            var star = Picture("Star" + (s + 1), complete.levelCompleteDialogue, "star");
            complete.starImages[s] = star.GetComponent<Image>();
            complete.starImages[s].enabled = false;
            Add<Animation>(star).AddClip("star pop");
        }
        // In each pair, index 0 is the complete panel's label and index 1 is the fail panel's.
        complete.totalCoinsText = new[] { Label("CompleteCoins", complete.levelCompleteDialogue), Label("FailCoins", complete.levelFailDialogue) };
        complete.customersText = new[] { Label("CompleteCustomers", complete.levelCompleteDialogue), Label("FailCustomers", complete.levelFailDialogue) };
        complete.starsParticles = Add<ParticleSystem>(Obj("StarParticles", canvas, false));
        Button("Next", complete.levelCompleteDialogue, complete.clickOnNext);
        Button("CompleteReplay", complete.levelCompleteDialogue, complete.clickOnReplay);
        Button("CompleteHome", complete.levelCompleteDialogue, complete.clickOnHome);
        // Only the complete panel's watch button is stored; the fail panel's watch and SkipLevel
        // buttons exist only through their handlers.
        complete.WatchVedioButton = Button("CompleteWatch", complete.levelCompleteDialogue, complete.clickOnWatch);
        Button("FailReplay", complete.levelFailDialogue, complete.clickOnReplay);
        Button("FailHome", complete.levelFailDialogue, complete.clickOnHome);
        Button("FailWatch", complete.levelFailDialogue, complete.clickOnWatch);
        Button("SkipLevel", complete.levelFailDialogue, complete.calickOnSkipLevelWatchVedio);

        // Rating.
        var rate = Dialogue("RateDialogue", canvas);
        Button("Like", rate, gm.clickOnLikeButton);
        Button("DontLike", rate, gm.clickOnDontLikeButton);
        Button("NotNow", rate, gm.clickOnNotNow);

        // The tutorial, active at start, and its switch.
        var tutorialObject = Obj("Tutorial", canvas);
        // The hand starts hidden. categoryForTutorial is the Vegetables tab, whose shelf is the
        // only one active at start.
        var tutorial = Add<Tutorial>(tutorialObject, t =>
        {
            t.hand = Picture("TutorialHand", tutorialObject, "hand up", false);
            t.dummy = Obj("TutorialDummy", tutorialObject);
            t.objectToActive = Picture("TutorialDialogue", tutorialObject, "tutorial dialogue", false);
            t.textOfCharecter = Label("TutorialText", t.objectToActive);
            t.handsImages = Art("hand up", "hand down");
            t.tutrialImages = Art("tutorial on", "tutorial off");
            t.categoryForTutorial = itemManager.cateButtons[0];
        });
        // The handler reads tutorial at click time, after Add has returned and the variable is
        // assigned.
        Button("TutorialOK", tutorial.objectToActive, () => tutorial.clickOnOnButton(tutorial.objectToActive));
        // The toggle starts with the "tutorial on" sprite, and its Image is stored.
        tutorial.turialImagel = Button("TutorialToggle", canvas, tutorial.toggleTutorial, "tutorial on").GetComponent<Image>();

        // The game manager's references are set last because they point at components and objects
        // made throughout Build.
        var adButton = Button("AdButton", canvas, gm.clickOnAdButton);
        gm.itemManager = itemManager;
        gm.tableCounter = tableCounter;
        gm.calculator = calculator;
        gm.customer = customer;
        gm.uiManager = uiManager;
        gm.gameComplete = complete;
        gm.unlockItemManager = unlocking;
        gm.rateDialogue = rate;
        gm.purse = purse;
        gm.scanner = scanner;
        // The manager gets the card icon, not cardMachineObject, which is what the currency
        // manager holds.
        gm.creditCardMachine = cardIcon;
        // The tutorial object is item 0, Tomato.
        gm.toturialObject = unlocking.objectsToUnlock[0];
        gm.tutorialTextString = "Welcome to your farm shop! Pick the ordered items, type their prices and take the money.";
        gm.unlockItemNumberLength = 0;
        // The ad button's Animation is stored rather than the button, and it gets the "ad button
        // shake" clip.
        gm.adButton = Add<Animation>(adButton);
        gm.adButton.AddClip("ad button shake");
    }

    /// <summary>A machine bought with coins: its lock, its dialogue and the dialogue's buttons.</summary>
    static void Machine(GameObject canvas, GameObject machine, string name, int cost, System.Func<UnlockMachines, UnityEngine.Events.UnityAction> ok)
    {
        // The lock becomes a button child of the machine with the "lock" sprite. The dialogue
        // panel goes under the canvas with its overlay hidden.
        var unlock = Add<UnlockMachines>(machine);
        unlock.CostOfCreditCardMachine = cost;
        unlock.creditCardMAchine = machine;
        unlock.lockOfMachine = Button(name + "Lock", machine, unlock.buyMachine, "lock");
        unlock.dialogue = Dialogue(name + "Dialogue", canvas);
        unlock.coinsText = Label(name + "DialogueCoins", unlock.dialogue);
        unlock.priceText = Label(name + "DialoguePrice", unlock.dialogue);
        Button(name + "OK", unlock.dialogue, ok(unlock));
        Button(name + "NotOK", unlock.dialogue, unlock.clickOnNotOk);
    }
}
