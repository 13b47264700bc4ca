// Stand-in for the ad and analytics service (ConsoliAds, ConsoliGSSUtills): no ad is shown and
// nothing is sent; each call writes one line that says what it did. A rewarded video is taken as
// watched.
using System;
using UnityEngine;

public static class ConsoliAds
{
    public static event Action onRewardedVideoAdCompletedEvent;

    internal static bool adsRemoved;

    internal static void RewardedVideoCompleted() => onRewardedVideoAdCompletedEvent?.Invoke();

    internal static void Reset()
    {
        onRewardedVideoAdCompletedEvent = null;
        adsRemoved = false;
    }
}

public static class ConsoliGSSUtills
{
    static void Say(string line) => Engine.Out.WriteLine("ads: " + line);

    public static void showAd(int placement) => Say(ConsoliAds.adsRemoved ? "ads removed, no ad " + placement : "ad " + placement + " shown");

    public static void showBanner() => Say(ConsoliAds.adsRemoved ? "ads removed, no banner" : "banner shown");

    public static void hideBanner() => Say("banner hidden");

    public static void showExitAd() => Say(ConsoliAds.adsRemoved ? "ads removed, no exit ad" : "exit ad shown");

    public static void showRewardedVideo()
    {
        Say("rewarded video watched");
        ConsoliAds.RewardedVideoCompleted();
    }

    public static void logScreen(string text) => Say("analytics: " + text);

    public static void sendFeedbackEmail() => Say("feedback mail opened");

    public static void openRateApp() => Say("rating page opened");

    public static void removeAds()
    {
        ConsoliAds.adsRemoved = true;
        Say("ads removed");
    }
}
