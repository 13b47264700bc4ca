/*
 * Checks the menu scene by driving clicks, key holds and waits through Play, then reading sprites,
 * PlayerPrefs, found objects and log text. A new Play restarts the player, so every test begins
 * from the menu. Saved preferences are set through the saved callback before start. Menu, Find and
 * Get look objects up by name on each call, so they always refer to the current scene.
 */
using System.Linq;
using System.Text.RegularExpressions;
using FarmCashier;
using UnityEngine;
using Xunit;

// The menu scene.
public class MenuTests
{
    static MainMenu Menu => Play.Get<MainMenu>("MainMenu");

    [Fact]
    public void MenuOpensWithMusicSavedIconsTalkingCharacterAndBanner()
    {
        // Only soundStatus is saved as 0, so the sound icon shows off while music keeps its
        // default of on.
        var play = new Play(saved: () => PlayerPrefs.SetInt(GameConstants.soundStatus, 0));
        // Log holds all output since the constructor, so the banner must be logged during
        // start-up.
        Assert.Contains("ads: banner shown", play.Log);
        Assert.Contains("music menu track", play.Do("show MusicSource"));
        Assert.Equal("sound off", Menu.sound.sprite.name);
        Assert.Equal("music on", Menu.music.sprite.name);
        // The character animation has not started at 1.9 s but has started by 3.1 s.
        play.Do("wait 1.9");
        Assert.False(Menu.characterAnimation.animationStart);
        play.Do("wait 1.2");
        Assert.True(Menu.characterAnimation.animationStart);
        var mouth = Play.Sprite("CharacterMouth");
        play.Do("wait 0.4");
        // A different mouth sprite 0.4 s later shows the character is talking.
        Assert.NotEqual(mouth, Play.Sprite("CharacterMouth"));

        // After the restart, Menu resolves to the new scene's MainMenu, which reads musicStatus 0.
        var quiet = new Play(saved: () => PlayerPrefs.SetInt(GameConstants.musicStatus, 0));
        Assert.DoesNotContain("music", quiet.Do("show SoundManager"));
        Assert.Equal("music off", Menu.music.sprite.name);
    }

    [Fact]
    public void SettingsFanOpensClosesAndTogglesSoundAndMusic()
    {
        var play = new Play();
        play.Do("click Settings");
        Assert.NotNull(Play.Find("MoreApps"));
        play.Do("click Sound", "wait 0.5");
        // GetInt defaults to 1 here, so 0 means the off state was actually saved. Choosing an
        // option also closes the fan, and MoreApps disappears.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus, 1));
        Assert.Equal("sound off", Menu.sound.sprite.name);
        Assert.Null(Play.Find("MoreApps"));

        play.Do("click Settings", "click Music", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.musicStatus, 1));
        Assert.Equal("music off", Menu.music.sprite.name);
        Assert.DoesNotContain("music", play.Do("show MusicSource"));
        // The fan closes after each choice, so Settings is clicked again before each toggle back
        // on.
        play.Do("click Settings", "click Music", "click Settings", "click Sound");
        Assert.Contains("music menu track", play.Do("show MusicSource"));
        Assert.Equal("sound on", Menu.sound.sprite.name);
    }

    [Fact]
    public void PlayShowsOpenAndLockedLevelsStarsAndEveryThirdTheShop()
    {
        // Keys are built by appending a level number. levelNumber+2 set to 1 opens level 2, and
        // levelStar+1 set to 2 gives level 1 two of its three stars.
        var play = new Play(saved: () =>
        {
            PlayerPrefs.SetInt(GameConstants.levelNumber + 2, 1);
            PlayerPrefs.SetInt(GameConstants.levelStar + 1, 2);
        });
        var shown = play.Do("click Play", "show LevelScroll");
        Assert.Contains("Level1 [completed level stone]", shown);
        Assert.Contains("Level1Star2 [star]", shown);
        Assert.Contains("Level1Star3 [empty star]", shown);
        Assert.Contains("Level2 [open level stone] playing level pulse", shown);
        // Level 3 is locked and inactive, and it shows no number text.
        Assert.Contains("Level3 [locked level stone] (off)", shown);
        Assert.Null(Play.Find("Level3Text"));
        Assert.Null(Play.Find("ShopDialogueOverlay"));
        // This is the third Play click, counting the one above, and only now does the shop
        // dialogue appear.
        play.Do("click Home", "click Play", "click Home", "click Play");
        Assert.NotNull(Play.Find("ShopDialogue"));
    }

    [Fact]
    public void ChoosingAnOpenLevelSavesItAndLoadsTheCounterOnceButALockedOneDoesNothing()
    {
        var play = new Play();
        play.Do("click Play");
        var levels = Play.Get<LevelManager>("LevelSelection");
        // Without saved progress Level2 is locked. Clicking it loads nothing and leaves the
        // customer count at the default 0.
        Assert.DoesNotContain("scene 1", play.Do("click Level2"));
        Assert.Equal(0, Play.Pref(GameConstants.selectedLevelTotalCustomers));

        play.Do("click Home", "click Play");
        var said = play.Do("click Level1");
        Assert.True(levels.loadingScreen.activeSelf);
        // Single proves the counter scene loads once and the three level values are logged once,
        // in the order time, total, target.
        Assert.Single(Regex.Matches(said, "scene 1 loaded"));
        Assert.Single(Regex.Matches(said, "40 3 2"));
        // For Level1 the bare levelNumber key holds 0, while levelNumberItemUnlock+1 holds 3.
        Assert.Equal(0, Play.Pref(GameConstants.levelNumber));
        Assert.Equal(3, Play.Pref(GameConstants.selectedLevelTotalCustomers));
        Assert.Equal(2, Play.Pref(GameConstants.selectedLevelTargetCustomers));
        Assert.Equal(40, Play.Pref(GameConstants.selectedLevelTimeOfCustomer));
        Assert.Equal(3, Play.Pref(GameConstants.levelNumberItemUnlock + 1));
        // A GameManager in the scene shows the counter scene is loaded.
        Assert.NotNull(Play.Find("GameManager"));
    }

    [Fact]
    public void AboutAndShopDialoguesOpenAndCloseAndLinksOpenTheirAddress()
    {
        var play = new Play();
        play.Do("click Settings", "click About");
        Assert.NotNull(Play.Find("AboutDialogue"));
        Assert.Contains("open address: https://example.com/privacy-policy", play.Do("click PrivacyPolicy"));
        play.Do("click CloseAbout", "wait 0.5");
        Assert.Null(Play.Find("AboutDialogue"));
        play.Do("click Shop", "wait 0.1");
        // No coins are saved, so the shop shows 0.
        Assert.Equal("0", Play.Text("ShopCoins"));
        play.Do("click CloseShop", "wait 0.5");
        Assert.Null(Play.Find("ShopDialogue"));
        Assert.Contains("open address: https://play.google.com/store/apps/dev", play.Do("click Settings", "click MoreApps"));
    }

    [Fact]
    public void EscapeOpensTheExitDialogueWithAnAdPlayOnClosesItAndQuitEnds()
    {
        var play = new Play();
        // The Escape key is held for 3, and Single requires exactly one ad line across the hold.
        var held = play.Do(() => Engine.HoldKey(KeyCode.Escape, 3));
        Assert.Single(held.Split('\n'), line => line.Contains("ads: ad 0 shown"));
        Assert.NotNull(Play.Find("ExitDialogue"));
        // Closing the exit dialogue shows the banner again.
        Assert.Contains("banner shown", play.Do("click PlayOn", "wait 0.5"));
        Assert.Null(Play.Find("ExitDialogue"));
        play.Do("key Escape", "click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HomeFromLevelSelectionReturnsToTheMenu()
    {
        var play = new Play();
        play.Do("click Play");
        // Returning home from level selection shows ad 1 and brings back the menu music.
        Assert.Contains("ads: ad 1 shown", play.Do("click Home"));
        Assert.NotNull(Play.Find("Play"));
        Assert.Null(Play.Find("LevelSelection"));
        Assert.Contains("music menu track", play.Do("show MusicSource"));
    }

    [Fact]
    public void TheMapScrollsToTheFurthestLevelAndTheTruckPlaysItsClip()
    {
        // Levels 2 and 3 are opened, so level 3 is the furthest.
        var play = new Play(saved: () =>
        {
            PlayerPrefs.SetInt(GameConstants.levelNumber + 2, 1);
            PlayerPrefs.SetInt(GameConstants.levelNumber + 3, 1);
        });
        play.Do("click Play", "wait 0.5");
        // The truck clip does not start by 0.5 s. After another second it plays clip "3", matching
        // the furthest level.
        Assert.Null(Play.Get<Animation>("Truck").playing);
        play.Do("wait 1");
        Assert.Equal("3", Play.Get<Animation>("Truck").playing);
        // The scrollbar and the saved value both sit at 2/29 ≈ 0.0690, checked to 2 and 4
        // decimals.
        Assert.Equal(2 / 29f, Play.Get<UnityEngine.UI.Scrollbar>("LevelScroll").value, 2);
        Assert.Equal(2 / 29f, PlayerPrefs.GetFloat("PreviosValueOfScrollLevel"), 4);

        // Back from a level, the selection is active before the truck's coroutine starts.
        var back = new Play(saved: () => PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1));
        // Only level 1 is open here, so the truck plays clip "1", and the log must not report a
        // coroutine that failed to start.
        back.Do("wait 1.5");
        Assert.Equal("1", Play.Get<Animation>("Truck").playing);
        Assert.DoesNotContain("couldn't be started", back.Log);
    }
}
