// Stand-in for the ad services, not rebuilt: no ad is ever ready unless a test's own call makes
// one ready and chooses how it ends; with none ready, Show reports Failed and nothing is granted.
// The interstitial only counts its shows and names each on the console.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Set only by a test: how the one ready ad ends.</summary>
		public static ShowResult? ready;
		public static bool IsReady() { return ready.HasValue; }

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = ready ?? ShowResult.Failed;
			ready = null;
			options.resultCallback(result);
		}
	}
}

public static class GoogleMobileAd
{
	public static event Action OnRewardedVideoLoaded;
	public static event Action OnRewardedVideoAdClosed;
	/// <summary>Set only by a test; a shown video closes at once.</summary>
	public static bool IsRewardedVideoReady;

	/// <summary>No ad network here: nothing loads.</summary>
	public static void LoadRewardedVideo() { }

	public static void ShowRewardedVideo()
	{
		if (!IsRewardedVideoReady)
			return;
		IsRewardedVideoReady = false;
		if (OnRewardedVideoAdClosed != null)
			OnRewardedVideoAdClosed();
	}
}

public class AdMobBannerInterstitial : MonoBehaviour
{
	public int shows;
	public void ShowBanner()
	{
		shows++;
		Console.WriteLine("ad: interstitial shown");
	}
}
