using UnityEngine;

public class MenuController : MonoBehaviour {

	// 0 means sound on.
	public static int soundsave = 0;
}
