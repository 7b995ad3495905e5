/*
 * Shared pause flag, set while an ad shows or the app pauses.
 */
using UnityEngine;

public class StartNotification : MonoBehaviour {

	public static bool pause = false;
}
