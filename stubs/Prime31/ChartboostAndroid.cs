// Stand-in for the Prime31 Chartboost plug-in (interstitials, the more-apps page, rewarded videos).
// Caching succeeds by the next frame; showing prints the ad and uses up the cache.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		// The reward of a watched video is set on the ad network's side, not by the game: this is
		// the stand-in network's setting.
		const int REWARDED_VIDEO_REWARD = 100;
		// Why the video ended, as didFinishRewardedVideoEvent carries it: watched, then closed.
		const string REWARDED_VIDEO_END = "closed";

		const string INTERSTITIAL = "interstitial";
		const string MORE_APPS = "more apps";
		const string REWARDED_VIDEO = "rewarded video";

		// "<kind> <location>" of the ads cached, and of those loading.
		static HashSet<string> cached = new HashSet<string>();
		static HashSet<string> loading = new HashSet<string>();

		public static void init(string appId, string appSignature, bool option)
		{
			Host.Print("chartboost init " + appId);
		}

		// How the ads are shown on the device: nothing to show or keep here.
		public static void setImpressionsUseActivities(bool useActivities)
		{
		}

		public static void cacheInterstitial(string location)
		{
			Cache(INTERSTITIAL, location, ChartboostAndroidManager.RaiseDidCacheInterstitial);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cached.Contains(INTERSTITIAL + " " + location);
		}

		public static void showInterstitial(string location)
		{
			Show(INTERSTITIAL, location);
		}

		public static void cacheMoreApps(string location)
		{
			Cache(MORE_APPS, location, ChartboostAndroidManager.RaiseDidCacheMoreApps);
		}

		public static bool hasCachedMoreApps(string location)
		{
			return cached.Contains(MORE_APPS + " " + location);
		}

		public static void showMoreApps(string location)
		{
			Show(MORE_APPS, location);
		}

		public static void cacheRewardedVideo(string location)
		{
			Cache(REWARDED_VIDEO, location, null);
		}

		public static bool hasCachedRewardedVideo(string location)
		{
			return cached.Contains(REWARDED_VIDEO + " " + location);
		}

		// The video plays to its end: didCompleteRewardedVideoEvent(reward), then
		// didFinishRewardedVideoEvent(location, reason), at the start of the next frame.
		public static void showRewardedVideo(string location)
		{
			Show(REWARDED_VIDEO, location);
			Host.NextFrame(() =>
			{
				ChartboostAndroidManager.RaiseDidCompleteRewardedVideo(REWARDED_VIDEO_REWARD);
				ChartboostAndroidManager.RaiseDidFinishRewardedVideo(location, REWARDED_VIDEO_END);
			});
		}

		static void Cache(string kind, string location, Action<string> didCache)
		{
			string key = kind + " " + location;
			Host.Print("chartboost cache " + key);
			if (cached.Contains(key) || !loading.Add(key)) return;
			Host.NextFrame(() =>
			{
				loading.Remove(key);
				cached.Add(key);
				if (didCache != null) didCache(location);
			});
		}

		static void Show(string kind, string location)
		{
			string key = kind + " " + location;
			cached.Remove(key);
			Host.Print("chartboost " + key);
		}
	}
}
