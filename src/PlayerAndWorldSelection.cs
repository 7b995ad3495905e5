using UnityEngine;

public class PlayerAndWorldSelection : MonoBehaviour {

	// The player picked on the selection screen, 0..3.
	public static int count = 0;
}
