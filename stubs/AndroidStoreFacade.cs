// Stand-in for the store-opener plug-in: opening the Android store prints the address it would open.
using UnityEngine;

public static class AndroidStoreFacade
{
	public static void OpenAndroidStore(string url)
	{
		Host.Print("store " + url);
	}
}
