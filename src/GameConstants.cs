/*
 * Holds the shared string keys and integer codes that other code looks values up by, so each is
 * spelled in a single place; it groups keys for settings, tutorials and dialogues, progress and
 * unlocks, purchase flags and product identifiers, player state codes, and level selection data.
 * The class keeps no state beyond these static fields.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// These fields lack readonly, so any code can reassign them at runtime and every later reader
    /// would then use the new text; the readonly fields further down cannot change after type
    /// initialization.
    /// </summary>
    public static string isCoinsGiven = "IsCoinsGiven";

    public static string gameMode = "GameMode";
    public static string soundStatus = "SoundStatus";
    public static string musicStatus = "MusicStatus";
    public static string totalCoins = "TotalCoins";
    public static string ticketTutorial = "ticketTutorial";
    public static string stampTutorial = "StampTotorial";
    public static string stampClickTutorial = "StampClickTutorial";
    public static string pressTotalForTicketMode = "PressTotalForTicketMode";
    public static string resturenItemToturial = "ResturentItemTotrila";


    public static string gamePlayNumber = "GamePlayNumber";
    public static string starsOfGamePlay = "StarsOfGamePlay";
    public static string currentLevelOfCategoryNumber = "CurrentLevelOfCategoryNumber";
    public static string unlockCrediteCardMachine = "unlockedCrediteCardMachine";
    public static string unlockScannerMachine = "unlockedScannerMachine";
    public static string unlockScanningMachine = "unlockedMobileScanningMachine";
    public static string tutorialStatus = "TutorialStatus";
    public static string isRobotDialogueShown = "isRobotDialogueShown";
    public static string isCandyDialogueShown = "isCandyDialogueShown";
    public static string rateUsDialogueStatus = "rateUsStatusDialogue";

    public static readonly string isRemoveAds = "isAdsRemoved";
    public static readonly string isunlockAll = "isunlockAll";

    /// <summary>
    /// The player state codes run from Front at 0 to IdleOnCashier at 8 with no repeats, so one int
    /// tells the nine states apart, and 0, the default of an int, means Front.
    /// </summary>
    public static readonly string stateOfPlayer = "State";
    public static readonly int Back = 1;
    public static readonly int Left = 2;
    public static readonly int Right = 3;
    public static readonly int IdleFront = 4;
    public static readonly int IdleLeft = 5;
    public static readonly int IdleRight = 6;
    public static readonly int IdleBack = 7;
    public static readonly int IdleOnCashier = 8;
    public static readonly int Front = 0;

    /// <summary>
    /// Purchase preference keys, one per purchase named in the field, kept separate from the
    /// product identifier strings that follow.
    /// </summary>
    public static string removeAdsPreferences = "removeadsPreference";
    public static string unlockEverythingPreferences = "unlockEverythingPreference";
    public static string coinPackOf100Preferences = "coins100Preference";
    public static string coinPackOf300Preferences = "coins300Preference";
    public static string coinPackOf700Preferences = "coins700Preference";
    public static string coinPackOf1500Preferences = "coins1500Preference";

    public static string removeAds = "com.melrovik.store.manager.farm.cashier.removeads";

    public static string unlockEverything = "com.melrovik.store.manager.farm.cashier.unlockeverything";

    public static string coinPackOf300 = "com.melrovik.store.manager.farm.cashier.coins300";


    public static string coinPackOf1000 = "com.melrovik.store.manager.farm.cashier.coins1000";

    public static string coinPackOf1500 = "com.melrovik.store.manager.farm.cashier.coins1500";

    public static string checkForWatchVideo = "CheckForRewardedVideo";
    public static readonly string levelStar = "StarsOfLevel";

    /// <summary>
    /// The level selection keys from here on are readonly and cover the chosen level's number,
    /// unlocks, customer timing and counts, and scroll position.
    /// </summary>
    public static readonly string shouldLevelScreenActive = "ShouldLevelScreenActive";
    public static readonly string scrolValueConstant = "ScrolValueConstant";
    public static readonly string levelNumber = "LevelNumber";
    public static readonly string levelNumberItemUnlock = "LevelNumberItemUnlock";
    public static readonly string levelNumberItemUnlockIndex = "LevelNumberItemUnlockIndex";
    public static readonly string selectedLevelTimeOfCustomer = "SelectedLevelTimeOfCustomer";
    public static readonly string selectedLevelTargetCustomers = "SelectedLevelTargetCustomers";
    public static readonly string selectedLevelTotalCustomers = "SelectedLevelTotalCustomers";
    /// <summary>
    /// Callers use these by field name, so a string that reads differently from its field still
    /// works as long as the text stays the same; changing the text changes the key every caller
    /// uses.
    /// </summary>
    public static readonly string categoryNumber = "NumberForGiveDataToGP";
    public static readonly string modeNumber = "EnvoinmentEffectNumber";
    public static readonly string adsCounter = "AdsCounter";
    public static readonly string dialogueCounter = "DialogueCounter";
    public static readonly string totalScore = "TotalScore";
}
