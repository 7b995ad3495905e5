using UnityEngine;

public class GestureSwip : MonoBehaviour {

	// The chase speed; CoinManagement resets it on each level load and raises it with the distance.
	public static float powerCatchSpeed = 48;
	public static bool isMove = false;
	public static bool jumping = false;
	public static bool isSlide = false;
	public static bool stopDeathAnim = false;
}
