// Stand-in for the Prime31 Chartboost plug-in's event manager: the caching and rewarded-video
// results the game subscribes to.
using System;

namespace Prime31
{
	public static class ChartboostAndroidManager
	{
		// The location cached.
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string> didCacheMoreAppsEvent;
#pragma warning disable CS0067 // never raised
		// The location and an error. Nothing raises these: caching always succeeds here.
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheMoreAppsEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;
#pragma warning restore CS0067
		// The reward amount (coins, which the game adds to the player's).
		public static event Action<int> didCompleteRewardedVideoEvent;
		// The location and the reason the video ended.
		public static event Action<string, string> didFinishRewardedVideoEvent;

		internal static void RaiseDidCacheInterstitial(string location)
		{
			var handler = didCacheInterstitialEvent;
			if (handler != null) handler(location);
		}

		internal static void RaiseDidCacheMoreApps(string location)
		{
			var handler = didCacheMoreAppsEvent;
			if (handler != null) handler(location);
		}

		internal static void RaiseDidCompleteRewardedVideo(int reward)
		{
			var handler = didCompleteRewardedVideoEvent;
			if (handler != null) handler(reward);
		}

		internal static void RaiseDidFinishRewardedVideo(string location, string reason)
		{
			var handler = didFinishRewardedVideoEvent;
			if (handler != null) handler(location, reason);
		}
	}
}
