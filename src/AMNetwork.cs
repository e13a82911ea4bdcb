/*
 * Declares the shared vocabulary for the ad, analytics, platform, control and purchase code. It
 * holds string keys for ad lookup tables, enums whose members carry fixed numeric values, and two
 * callback interfaces that ad requests and in-app purchases report through. Nothing here holds
 * state or runs logic. Other code stores or compares these values, so changing a number or a key
 * string changes what that code reads.
 */
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;

// Hash Map Keys
	public static class AmConstants {
	    public const string Interstitial_Hash_Key = "interstitialAd";
	    public const string Rewarded_Hash_Key = "RewardedAd";
	    public const string Interstitial_Failover_Hash_Key = "interstitialFailover";
	    public const string Rewarded_Failover_Hash_Key = "rewardedFailover";
		public const string RTBKey = "isRtb";
	}
		
	// Supported Ad Networks
	public enum AdNetworkTypeBanner {
		ADMOBBANNER = 28, // GOOGLE
	}

	// Ad Network Queue
	public enum AdNetworkQueueType {
		RoundRobin = 1,
		Priority = 2,
	}

	public enum AdmobBannerSize{
		Banner = 1,
		MediumRectangle = 2,
		IABBanner = 3,
		Leaderboard = 4,
		SmartBanner = 5,
	}



public enum NativeAds{
        ADMOBNATIVEAD = 27,
    }

public enum RequestedAdType {
		InterstitialAd = 1,
		RewardedVideoAd = 2,
	}

public enum RequestState {
		Idle = 1,
		Requested = 2,
		Completed = 3,
		Failed = 4,
	}

/// <summary>
/// Reports the outcome of an ad request. Both callbacks carry the requested ad type and scene id so
/// the receiver can match the answer to its request.
/// </summary>
public interface AMNetworkResponseInterface
{
	void OnRequestSucceedWithScene(RequestedAdType requestedAdType, int sceneID, CAScene scene);
	void OnRequestFailed(RequestedAdType requestedAdType, int sceneID);
}

public enum Platform
{
    /// <summary>
    /// Device is an Android device.
    /// </summary>
    Google = 41,

    /// <summary>
    /// Device is an iOS device.
    /// </summary>
    Apple = 42,

    /// <summary>
    /// Device is kindle fire
    /// </summary>
    Amazon = 43,

}

public enum Analytics
{
    NoAnalytics = 0,

    Google = 16,

    Flurry = 17,

}

public enum CAAnalytics
{
	FireBaseAnalytics =1 ,
	GoogleAnalytics = 2,
    FlurryAnalytics = 3
	}

public enum ControlMode
{
	simple = 1,
	touch = 2
}

public enum ItemEffect
{
	Pulsing = 0,
	Fade = 1,
	None = 2
}
	
/*
 ---------------------------------------
PURCHASING
-----------------------------------------
*/

public enum ProductType
{
	Consumable,
	NonConsumable
}

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string sku);
	void PurchaseFailed(string sku);
}
// Defines match states, used for bitwise ORs.
internal enum MatchState {
    HasSymbol = 1,
    HasMatch = 2,
    /// <summary>
    /// HasSymbolAndMatch is 1 | 2 = 3, so a test such as (state &amp; HasMatch) != 0 is true for
    /// both HasMatch and HasSymbolAndMatch.
    /// </summary>
    HasSymbolAndMatch = HasSymbol | HasMatch,
}
