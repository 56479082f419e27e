// Stand-ins for the ad, analytics and billing services (ConsoliAds, ConsoliGSSUtills, AMenu,
// CustomAnalytics, GSSInAppPurchases, IGSSInAppPurchases). Ads and analytics print one line each;
// once ads are removed no banner, interstitial or exit ad shows. A rewarded video stands for one
// watched to its end. The store always answers unpaid.
using System;
using UnityEngine;

namespace com.barsc.gss.consoliads_free { }

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdShownEvent;
	public string RateUsURL() { return "market://details?id=shooter.game"; }
	public string MoreFunURL() { return "market://search?q=pub:Studio"; }
}

public static class AMenu
{
	/// <summary>Set by each caller just before it shows a rewarded video.</summary>
	public static Action reward_call_back;
}

public static class ConsoliGSSUtills
{
	const string adsRemovedKey = "ConsoliAds_Removed";

	public static void showBanner() { if (!areAdsRemoved()) Console.WriteLine("[Ads] banner shown"); }
	public static void hideBanner() { Console.WriteLine("[Ads] banner hidden"); }
	public static void showAd(int scene) { if (!areAdsRemoved()) Console.WriteLine("[Ads] interstitial " + scene); }
	public static void showExitAd() { if (!areAdsRemoved()) Console.WriteLine("[Ads] exit ad"); }
	public static void sendFeedbackEmail() { Console.WriteLine("[Ads] feedback email"); }

	public static void showRewardedVideo()
	{
		Console.WriteLine("[Ads] rewarded video watched");
		if (AMenu.reward_call_back != null) AMenu.reward_call_back();
	}

	public static void removeAds() { PlayerPrefs.SetInt(adsRemovedKey, 1); }
	public static bool areAdsRemoved() { return PlayerPrefs.GetInt(adsRemovedKey) == 1; }
}

public static class CustomAnalytics
{
	public static void logLevelStarted(string text, string level) { Console.WriteLine("[Analytics] " + text.TrimEnd() + ": " + level); }
	public static void logLevelCompleted(string text, string level) { Console.WriteLine("[Analytics] " + text.TrimEnd() + ": " + level); }
	public static void logLevelFailed(string text, string level) { Console.WriteLine("[Analytics] " + text.TrimEnd() + ": " + level); }
	public static void logDesignEvent(string text) { Console.WriteLine("[Analytics] " + text); }
}

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string Id);
	void PurchaseFailed(string Id);
}

public class GSSInAppPurchases : MonoBehaviour
{
	[Serializable]
	public class SKU
	{
		public string ID;
	}

	public static GSSInAppPurchases instance;
	public SKU[] SKUS;

	void Awake()
	{
		instance = this;
	}

	/// <summary>No payment can be made here: every purchase comes back unpaid.</summary>
	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Console.WriteLine("[Store] " + id + ": not paid");
		listener.PurchaseFailed(id);
	}

	public static void restorePurchases(IGSSInAppPurchases listener)
	{
		Console.WriteLine("[Store] nothing to restore");
	}
}
