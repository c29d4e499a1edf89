using UnityEngine;
using System;

/// <summary>
/// The values kept per hint in LoopHandler.howToTextsNeededList (and saved as "howTo<i>-show"):
/// a hint is shown in play only while NOT_SHOWN_YET, and is then set to SHOWED_ONCE.
/// </summary>
[Serializable]
public class HowToPrefab : MonoBehaviour {

	[System.NonSerialized]
	public static int NOT_SHOWN_YET = 0;
	[System.NonSerialized]
	public static int SHOWED_ONCE = 1;
}
