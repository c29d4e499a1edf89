// Stand-in for the AppBrain SDK's entry point (its ads). Init prints one line.
using UnityEngine;

namespace AppBrainSdk
{
	public static class AppBrain
	{
		static readonly AdService ads = new AdService();

		public static void Init()
		{
			Host.Print("appbrain init");
		}

		public static AdService GetAds()
		{
			return ads;
		}
	}
}
