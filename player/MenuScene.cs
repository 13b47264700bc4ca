// Scene 0, built as the engine would build it from the scene asset: the sound manager, the main
// menu with its settings fan, dialogues and character, the level selection with 30 levels, and the
// shop.
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the menu scene in this order: the sound manager at the root, then the canvas with the
/// main menu, the inactive level selection and the shop, about and exit dialogues, and finally the
/// levels. The shop's buttons come from BuildShop, which CounterScene also uses.
/// </summary>
static class MenuScene
{
    /// <summary>
    /// Sizes the truck spot and level arrays and bounds the level loop; valueOfScroll also divides
    /// by LevelCount − 1.
    /// </summary>
    public const int LevelCount = 30;

    public static void Build()
    {
        Add<Camera>(Obj("MainCamera"), c => c.orthographic = true);
        BuildSoundManager();
        var canvas = Obj("Canvas");
        var menuObject = Obj("MainMenu", canvas);
        var menu = Add<MainMenu>(menuObject);
        var levelSelection = Obj("LevelSelection", canvas, false);
        var levelManager = Add<LevelManager>(levelSelection);
        // The shop, about and exit dialogues all start with their overlays hidden.
        var shopDialogue = Dialogue("ShopDialogue", canvas);
        var shop = Add<Shop>(shopDialogue);
        var aboutDialogue = Dialogue("AboutDialogue", canvas);
        var exitDialogue = Dialogue("ExitDialogue", canvas);

        Button("Play", menuObject, menu.clickOnPlayButton);
        Button("Settings", menuObject, menu.clickOnSettingsButton);
        // Shop and About use the same handler, each passing its own panel.
        Button("Shop", menuObject, () => menu.clickOnAboutUsOrShop(shopDialogue));
        var fan = Obj("SettingsFan", menuObject);
        var sound = Button("Sound", fan, menu.clickOnToggleSound);
        var music = Button("Music", fan, menu.clickOnToggleMusic);
        Button("About", fan, () => menu.clickOnAboutUsOrShop(aboutDialogue));
        Button("MoreApps", fan, menu.clickOnMoreApp);
        // Runs after all four fan buttons exist and hides each one, so the fan starts closed. A
        // button added after this loop would stay visible.
        for (int i = 0; i < fan.transform.childCount; i++) fan.transform.GetChild(i).gameObject.SetActive(false);
        var character = Picture("Character", menuObject, "farmer");
        menu.levelSelection = levelSelection;
        menu.settingsButtons = fan;
        menu.exitDialogue = exitDialogue;
        // One fan spot for each of the four fan buttons.
        menu.buttonsPosition = new[] { Obj("FanSpot1", menuObject), Obj("FanSpot2", menuObject), Obj("FanSpot3", menuObject), Obj("FanSpot4", menuObject) };
        // Index 0 is on screen and index 1 is off screen, the same order used for bodyPosition
        // below.
        menu.dialoguePositions = new[] { Obj("DialogueOnScreen", canvas), Obj("DialogueOffScreen", canvas) };
        menu.shopDialogue = shopDialogue;
        menu.sound = sound.GetComponent<Image>();
        menu.music = music.GetComponent<Image>();
        menu.soundImages = Art("sound on", "sound off");
        menu.musicImages = Art("music on", "music off");
        menu.characterAnimation = Add<CharacterAnimation>(character, c =>
        {
            c.hand = Picture("CharacterHand", character, "farmer hand");
            c.mouth = Picture("CharacterMouth", character, "mouth closed");
            c.mouthImages = Art("mouth open", "mouth closed");
            c.bodyPosition = new[] { Obj("BodyOnScreen", menuObject).transform, Obj("BodyOffScreen", menuObject).transform };
        });

        // Each link button passes its own address to clickOnLinkButtons, and closing About goes
        // through the shared close handler.
        Button("PrivacyPolicy", aboutDialogue, () => menu.clickOnLinkButtons("https://example.com/privacy-policy"));
        Button("Website", aboutDialogue, () => menu.clickOnLinkButtons("https://example.com"));
        Button("CloseAbout", aboutDialogue, () => menu.clickOnCrossOfDialogues(aboutDialogue));
        Button("PlayOn", exitDialogue, menu.clickOnPlayOn);
        Button("Quit", exitDialogue, menu.clickOnQuitButton);
        // Here the shop closes through clickOnCrossOfDialogues, while the counter scene closes it
        // through the power-up.
        BuildShop(shop, shopDialogue, () => menu.clickOnCrossOfDialogues(shopDialogue));

        var scroll = Obj("LevelScroll", levelSelection);
        var truck = Picture("Truck", levelSelection, "truck");
        var truckAnimation = Add<Animation>(truck);
        levelManager.truck = truck;
        levelManager.scrollView = scroll;
        Add<Scrollbar>(scroll);
        levelManager.loadingScreen = Picture("LoadingScreen", levelSelection, "loading screen", false);
        levelManager.loadingTruck = Picture("LoadingTruck", levelManager.loadingScreen, "loading truck");
        levelManager.loadingBar = Picture("LoadingBar", levelManager.loadingScreen, "loading bar");
        levelManager.truckStoppingPosition = Obj("TruckStop", levelSelection);
        levelManager.animationPositionsOfTruck = new GameObject[LevelCount];
        levelManager.level = new Level[LevelCount];
        Button("Home", levelSelection, menu.clickOnHomeButton);
        // Levels are numbered from 1. Level n uses index n − 1 in both arrays and adds a truck
        // clip named by its number, "1" to "30".
        for (int n = 1; n <= LevelCount; n++)
        {
            truckAnimation.AddClip(n.ToString());
            levelManager.animationPositionsOfTruck[n - 1] = Obj("TruckSpot" + n, levelSelection);
            levelManager.level[n - 1] = BuildLevel(n, scroll, levelManager);
        }
    }

    static Level BuildLevel(int n, GameObject parent, LevelManager levelManager)
    {
        // Each stone starts with the locked sprite and its Button disabled. The open and completed
        // stone sprites are stored on the level.
        var stone = Picture("Level" + n, parent, "locked level stone");
        Add<Animation>(stone).AddClip("level pulse");
        var button = Add<Button>(stone);
        button.enabled = false;
        var stars = Obj("Level" + n + "Stars", stone);
        var level = Add<Level>(stone, l =>
        {
            l.levelManager = levelManager;
            l.levelNumber = n;
            l.starParent = stars;
            l.text = Label("Level" + n + "Text", stone).gameObject;
            l.starsImage = new[] { ImageOf(Picture("Level" + n + "Star1", stars, "empty star")), ImageOf(Picture("Level" + n + "Star2", stars, "empty star")), ImageOf(Picture("Level" + n + "Star3", stars, "empty star")) };
            l.star = Art("star");
            l.completeLevelStone = Art("completed level stone");
            l.unlockLevelStone = Art("open level stone");
            // Integer division makes steps: levels 1–10 have 3 customers, 11–20 have 4 and 21–30
            // have 5, with the target one fewer. Time drops by 1 every three levels, from 40 for
            // levels 1–3 to 31 for level 30.
            l.totalCustomers = 3 + (n - 1) / 10;
            l.targetCustomers = l.totalCustomers - 1;
            l.timeOfcustomer = 40 - (n - 1) / 3;
            // Level 1 gets 0, level 30 gets 1, and level 15 gets 14/29 ≈ 0.48.
            l.valueOfScroll = (n - 1) / (float)(LevelCount - 1);
            // The count is n + 2, capped at the 12 items in CounterScene.Items, so level 1 gets 3
            // and level 10 onward gets 12. The indexes run from 0 to count − 1, which are the
            // first entries of that table.
            l.numberOfItemsToUnlockByThisLevel = System.Math.Min(n + 2, CounterScene.Items.Length);
            l.indexesOfUnlockingItem = new int[l.numberOfItemsToUnlockByThisLevel];
            for (int i = 0; i < l.indexesOfUnlockingItem.Length; i++) l.indexesOfUnlockingItem[i] = i;
        });
        return level;
    }

    static Image ImageOf(GameObject go) => go.GetComponent<Image>();

    public static void BuildSoundManager()
    {
        // Created at the scene root, not under a canvas, with separate AudioSources for sound and
        // music.
        var go = Obj("SoundManager");
        Add<SoundManager>(go, s =>
        {
            s.soundSource = Add<AudioSource>(Obj("SoundSource", go));
            s.musicSource = Add<AudioSource>(Obj("MusicSource", go));
            // Fields filled through Clips are arrays, and the others hold a single clip.
            s.GamePlay = Clips("gameplay track 1", "gameplay track 2");
            s.MaimMenu = Clips("menu track");
            s.LevelSelection = Clips("level selection track");
            s.coinsAdd = new AudioClip("coins add");
            s.coinsDeduct = new AudioClip("coins deduct");
            s.coinsCounting = new AudioClip("coins counting");
            s.button = Clips("button");
            s.pop_Up = Clips("pop up");
            s.pop_Down = Clips("pop down");
            s.levelComplete = Clips("level complete");
            s.levelFail = new AudioClip("level fail");
            s.timerClock = new AudioClip("timer clock");
            s.wrongPick = new AudioClip("wrong pick");
            s.currencyNote = new AudioClip("currency note");
            s.drawerOpen = new AudioClip("drawer open");
            s.reciptOut = new AudioClip("receipt out");
            s.purseOut = new AudioClip("purse out");
            s.purseIn = new AudioClip("purse in");
            s.customerGone = new AudioClip("customer gone");
            s.customerCome = Clips("customer come");
            s.ticketOut = new AudioClip("ticket out");
            s.calculator = new AudioClip("calculator key");
            s.creditCardswip = new AudioClip("card swipe");
            s.creditCardOut = new AudioClip("card out");
            s.mobileOut = new AudioClip("mobile out");
            s.mobileSwip = new AudioClip("mobile swipe");
            s.pickItems = new AudioClip("pick items");
            s.stampPaste = new AudioClip("stamp");
            s.timeStop = new AudioClip("time stop");
            s.timeRefresh = new AudioClip("time refresh");
            s.itemRecieve = Clips("item receive");
            s.itemUnlock = new AudioClip("item unlock");
            s.thinking = new AudioClip("thinking");
            s.maleWait = Clips("male wait");
            s.maleAngry = Clips("male angry");
            s.maleHappy = Clips("male happy");
            s.femaleWait = Clips("female wait");
            s.femaleAngry = Clips("female angry");
            s.femaleHappy = Clips("female happy");
            s.femaleLoading = Clips("female loading");
            s.femaleOnClick = Clips("female click");
            s.walk = new AudioClip("walk");
        });
    }

    /// <summary>The shop dialogue's buttons, the same in both scenes.</summary>
    public static void BuildShop(Shop shop, GameObject dialogue, UnityEngine.Events.UnityAction close)
    {
        shop.coinsText = Label("ShopCoins", dialogue);
        shop.unlockEverythingButton = Button("UnlockEverything", dialogue, shop.clickonUnlockAllButton);
        shop.removeAdsButton = Button("RemoveAds", dialogue, shop.clickOnRemoveAdsButton);
        Button("SmallPack", dialogue, shop.clickonBuySmallPackButton);
        Button("MediumPack", dialogue, shop.clickonBuyMediumPackButton);
        Button("LargePack", dialogue, shop.clickonBuyLargePackButton);
        Button("FreeCoins", dialogue, shop.clickOnGetFreeCoins);
        Button("CloseShop", dialogue, close);
    }
}
