/*
 * Forwards button actions to the ConsoliAds helpers, the GSS in-app purchase call and the Google
 * Play wrapper, logging as it goes. It implements IGSSInAppPurchases so it can be passed as the
 * purchase listener, and listens for rewarded video completions only while it exists.
 */
using UnityEngine;
using Stores;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases {
    private bool purchaseSuccess;
// Use this for initialization
    void Start () {
        // Subscribed here and removed in OnDestroy, so a destroyed instance is no longer called.
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
    }

    void OnDestroy () {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
    }
	
    /* INAPP PURCHASES STUFF */
    public void purchaseIAppItem() {
        // Passes this object as the listener, so the outcome arrives through PurchaseSuccessful or
        // PurchaseFailed with the product id.
        GSSInAppPurchases.PurchaseItem("com.gss.head.shooter.american.city.sniper.coin_pack1", this);
    }

    /* INTERSTITIALS STUFF */
    public void showBanner() {
        Debug.Log ("Showing Banner.");
        ConsoliGSSUtills.showBanner ();
    }
    
    public void hideBanner() {
        Debug.Log ("Hiding Banner.");
        ConsoliGSSUtills.hideBanner ();
    }

    public void showExitAd() {
        ConsoliGSSUtills.showExitAd ();
        ConsoliGSSUtills.logScreen ("showExitAd");
    }

    public void showRewardedVideo() {
        ConsoliGSSUtills.showRewardedVideo ();
    }

    public void showPauseAd() {
        // The pause, gameplay and main menu methods differ only in the int handed to showAd.
        ConsoliGSSUtills.showAd (3);
    }

    public void showGamePlayAd() {
        ConsoliGSSUtills.showAd (2);
    }

    public void showMainMenu() {
        ConsoliGSSUtills.showAd (1);
    }

    public void logEvent() {
        ConsoliGSSUtills.logScreen ("testScene");
    }

    public void sendFeedbackEmail() {
        ConsoliGSSUtills.sendFeedbackEmail ();
    }

    public void rateApp() {
        ConsoliGSSUtills.openRateApp ();
    }

    public void showAcievements() {
        GooglePlayCenterWrapper.showAcievements ();
    }

    public void showLeaderboard() {
        GooglePlayCenterWrapper.showLeaderboard (string.Empty);
    }

    #region IGSSInAppPurchases implementation // Only Interface Functions to be implemented
    public void PurchaseSuccessful(string sku) {
        // Sets purchaseSuccess and logs the SKU; the failure callback only logs.
        purchaseSuccess=true;
        Debug.Log ("Purchase Success with SKU::"+sku);
    }

    public void PurchaseFailed(string sku) {
        Debug.Log ("Purchase Cancelled with SKU::"+sku);
    }
    #endregion

    #region ads callbacks
    public void onRewardedVideoAdCompleted() {
        // Runs on each completed rewarded video while subscribed; it only logs.
        Debug.Log ("Rewarded Video Ad Shown...User shall be reawarded Here.");
    }
    #endregion

    #region google play callbacks
    //these are unity suggested practices so write google play feature specific code in them
    public void signinSuccess(){
        // Both sign-in callbacks only log.
        Debug.Log ("Google Game Center SIgned in Success Client.");
    }

    public void signinFail(){
        Debug.Log ("Google Game Center SIgned in FAIL Client.");
    }
    #endregion
}
