// Stand-in for the Prime31 AdMob plug-in's event manager: the interstitial results the game
// subscribes to.
using System;

namespace Prime31
{
	public static class AdMobAndroidManager
	{
		public static event Action interstitialReceivedAdEvent;
#pragma warning disable CS0067 // never raised
		// An error message. Nothing raises it: loading an interstitial always succeeds here.
		public static event Action<string> interstitialFailedToReceiveAdEvent;
#pragma warning restore CS0067

		internal static void RaiseInterstitialReceivedAd()
		{
			var handler = interstitialReceivedAdEvent;
			if (handler != null) handler();
		}
	}
}
