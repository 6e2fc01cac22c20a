// Stand-in for the ConsoliAds ad and analytics SDK and its ConsoliGSSUtills wrapper: each request prints one line.
using System;
using UnityEngine;

public static class ConsoliAds
{
    public static event Action onRewardedVideoAdCompletedEvent;

    // What the SDK does once a rewarded video has been watched to the end.
    public static void RaiseRewardedVideoAdCompleted()
    {
        if (onRewardedVideoAdCompletedEvent == null) return;
        foreach (Action handler in onRewardedVideoAdCompletedEvent.GetInvocationList()) Engine.Invoke(handler);
    }
}

public static class ConsoliGSSUtills
{
    public static void logScreen(string screen) => Engine.Output("Analytics: " + screen);
    public static void showAd(int placeholder) => Engine.Output("Ad: interstitial placeholder " + placeholder);
    public static void showBanner() => Engine.Output("Ad: banner shown");
    public static void hideBanner() => Engine.Output("Ad: banner hidden");
    public static void removeAds() => Engine.Output("Ad: ads removed");

    // The video "plays" between frames and reports completion on the next one, even while the game is paused.
    public static void showRewardedVideo()
    {
        Engine.Output("Ad: rewarded video");
        Engine.NextFrame(ConsoliAds.RaiseRewardedVideoAdCompleted);
    }
}
