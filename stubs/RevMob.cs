// Stand-in for the RevMob ad SDK, which is not rebuilt here: a full-screen ad is shown and closed as
// a viewer would, with the callbacks sent to the GameObject named at Start; it logs what it is asked.
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener {
	void AdDisplayed(string revMobAdType);
	void UserClosedTheAd(string revMobAdType);
}

public class RevMob {
	readonly string appId;
	readonly string gameObjectName;

	RevMob(string appId, string gameObjectName) {
		this.appId = appId;
		this.gameObjectName = gameObjectName;
	}

	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName) {
		Debug.Log("RevMob: session started for " + appIds["Android"]);
		return new RevMob(appIds["Android"], gameObjectName);
	}

	public void ShowFullscreen() {
		IRevMobListener listener = GameObject.Find(gameObjectName).GetComponent<IRevMobListener>();
		Debug.Log("RevMob: ad shown (full screen)");
		listener.AdDisplayed("Fullscreen");
		listener.UserClosedTheAd("Fullscreen");
	}

	public void OpenLink() {
		Debug.Log("RevMob: opens the link for " + appId);
	}
}
