// Stand-ins for the ad and analytics SDKs (EvnotorGSSUtills, ConsoliGSSUtills, ConsoliAds,
// CAScene). There is no ad network: each call prints what it does, a rewarded video counts as
// watched at once, and once ads are removed (kept in PlayerPrefs "RemoveAds", which the menu
// reads) no banner or interstitial shows.
using System;
using UnityEngine;

namespace EvnotorTechUnity
{
    public static class EvnotorGSSUtills
    {
        public static void showAd(int sceneID) => ConsoliGSSUtills.Show("interstitial " + sceneID);
        public static void showExitAd() => ConsoliGSSUtills.Show("exit ad");
        public static void hideBanner() => Engine.Print("Ads: banner hidden");
        public static void logScreen(string screen) => ConsoliGSSUtills.logScreen(screen);
        public static void openRateApp() => Engine.Print("Ads: rate page opened");
    }
}

public static class ConsoliGSSUtills
{
    public static void showBanner() => Show("banner");
    public static void showExitAd() => Show("exit ad");
    public static void logScreen(string screen) => Engine.Print("Analytics: " + screen);

    public static void showRewardedVideo()
    {
        Engine.Print("Ads: rewarded video watched");
        ConsoliAds.RewardedVideoCompleted();
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        Engine.Print("Ads: removed");
    }

    internal static void Show(string ad)
        => Engine.Print("Ads: " + ad + (PlayerPrefs.GetInt("RemoveAds", 0) == 1 ? " not shown, ads removed" : " shown"));
}

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    internal static void RewardedVideoCompleted() => onRewardedVideoAdCompletedEvent?.Invoke();

    public string MoreFunURL() => "https://play.google.com/store/apps/developer?id=Example%20Developer";
}

public class CAScene { }
