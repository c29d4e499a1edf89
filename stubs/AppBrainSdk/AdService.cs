// Stand-in for the AppBrain SDK's ad service: showing an interstitial prints it.
using UnityEngine;

namespace AppBrainSdk
{
	public class AdService
	{
		internal AdService() { }

		public void ShowInterstitial(bool option)
		{
			Host.Print("appbrain interstitial");
		}
	}
}
