// Stand-in for the Appnext ad SDK, which is not rebuilt here: it logs what it is asked.
using UnityEngine;

public class appnextAndroid {
	public static void cacheAd(string placementId) { Debug.Log("Appnext: ad cached for " + placementId); }
}
