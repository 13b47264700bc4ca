/*
 * Checks the shop's purchase paths. By default the store answers unpaid, and one test switches it
 * to approve every purchase. A third path grants coins through a rewarded video. The approve
 * switch is static, so it is reset in finally so later tests get unpaid answers again; the
 * assembly runs tests one at a time.
 */
using FarmCashier;
using UnityEngine;
using Xunit;

// The shop in both scenes.
public class ShopTests
{
    [Fact]
    public void PurchasesAreAnsweredUnpaidAndNothingIsGranted()
    {
        var play = new Play();
        play.Do("click Shop", "wait 0.1");
        // The unpaid answer is logged with the product id of the 300-coin pack.
        Assert.Contains("store: " + GameConstants.coinPackOf300 + " not paid", play.Do("click SmallPack", "wait 3"));
        play.Do("click UnlockEverything", "click RemoveAds");
        Assert.Equal("0", Play.Text("ShopCoins"));
        // None of the three purchases writes its preference, so all stay 0.
        Assert.Equal(0, Play.Pref(GameConstants.totalCoins));
        Assert.Equal(0, Play.Pref(GameConstants.isunlockAll));
        Assert.Equal(0, Play.Pref(GameConstants.isRemoveAds));
        Assert.Contains("ads: banner shown", play.Do("click CloseShop"));
    }

    [Fact]
    public void AnApprovingStoreAddsCoinsUnlocksEverythingAndStopsAds()
    {
        try
        {
            // Approval must be switched on before Play starts.
            GSSInAppPurchases.ApproveForTest(true);
            var play = new Play();
            play.Do("click Shop", "wait 0.1", "click LargePack", "wait 1");
            // The 1500 coins are saved within one second, but the shop label only shows them after
            // a further 1.2 s.
            Assert.Equal(1500, Play.Pref(GameConstants.totalCoins));
            play.Do("wait 1.2");
            Assert.Equal("1500", Play.Text("ShopCoins"));
            Assert.Contains("ads: ads removed", play.Do("click RemoveAds"));
            // Once ads are removed, going Home from level selection logs that ad 1 is skipped.
            Assert.Contains("ads removed, no ad 1", play.Do("click CloseShop", "wait 0.5", "click Play", "click Home"));

            play = new Play();
            play.StartLevel(1);
            // Inside the level, unlocking everything through the robot's power-up clears every
            // item's lock and removes the card machine lock.
            play.Do("click Robot", "wait 0.5", "click PowerUpOK", "wait 1", "click UnlockEverything");
            Assert.All(Play.Get<GameManager>("GameManager").itemManager.items, item => Assert.False(item.isLocked));
            Assert.Null(Play.Find("CardMachineLock"));
            Assert.Equal(1, Play.Pref(GameConstants.isunlockAll));
        }
        finally
        {
            GSSInAppPurchases.ApproveForTest(false);
        }
    }

    [Fact]
    public void FreeCoinsComeFromARewardedVideoOnce()
    {
        var play = new Play();
        // One rewarded video adds 20 coins, both to the label and to the saved total.
        Assert.Contains("rewarded video watched", play.Do("click Shop", "wait 0.1", "click FreeCoins"));
        Assert.Equal("20", Play.Text("ShopCoins"));
        Assert.Equal(20, Play.Pref(GameConstants.totalCoins));
    }
}
