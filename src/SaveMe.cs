/*
 * Shared save-me flags; while either is set, app pause leaves play running.
 */
using UnityEngine;

public class SaveMe : MonoBehaviour {

	public static bool _issave = false;
	public static bool _savedplayer = false;
}
