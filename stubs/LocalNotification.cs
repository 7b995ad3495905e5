// Stand-in for the phone's local notification service, which is not rebuilt here: it keeps the
// scheduled notifications' messages by id, and logs each call.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification {
	public static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

	public static void CancelNotification(int id) {
		Debug.Log("LocalNotification: cancels " + id);
		scheduled.Remove(id);
	}

	public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message,
		Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon) {
		Debug.Log("LocalNotification: " + id + " in " + delay + " s, every " + timeout + " s: " + title + ": " + message);
		scheduled[id] = message;
	}
}
