// Stand-in for the Supersonic ad SDK, which is not rebuilt here: it logs what it is asked.
using UnityEngine;

public static class Supersonic {
	public static void init() { Debug.Log("Supersonic: init"); }
	public static void reportAppStarted() { Debug.Log("Supersonic: app started"); }
}
