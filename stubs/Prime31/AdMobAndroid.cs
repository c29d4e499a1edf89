// Stand-in for the Prime31 AdMob plug-in (banner and interstitial ads). Prints one line for what
// the screen would show; a requested interstitial loads by the next frame.
using UnityEngine;

namespace Prime31
{
	public static class AdMobAndroid
	{
		// The ad unit of the interstitial loading or loaded, null when there is none.
		static string interstitialUnitId;
		static bool interstitialReady;

		public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			Host.Print("admob banner " + adUnitId + " " + type + " " + placement);
		}

		public static void hideBanner(bool shouldHide)
		{
			Host.Print(shouldHide ? "admob banner hidden" : "admob banner shown");
		}

		public static void destroyBanner()
		{
			Host.Print("admob banner destroyed");
		}

		public static void requestInterstital(string adUnitId)
		{
			Host.Print("admob request interstitial " + adUnitId);
			bool loading = interstitialUnitId != null && !interstitialReady;
			interstitialUnitId = adUnitId;
			if (loading || interstitialReady) return;
			Host.NextFrame(() =>
			{
				interstitialReady = true;
				AdMobAndroidManager.RaiseInterstitialReceivedAd();
			});
		}

		public static bool isInterstitalReady()
		{
			return interstitialReady;
		}

		// Shows the loaded interstitial (used up); with none loaded nothing is shown.
		public static void displayInterstital()
		{
			if (!interstitialReady) return;
			Host.Print("admob interstitial " + interstitialUnitId);
			interstitialReady = false;
			interstitialUnitId = null;
		}
	}
}
