// Stand-in for the StartApp ad SDK, which is not rebuilt here: it readies and shows one ad at a time,
// calls the listener as a viewer would, and logs what it is asked.
using UnityEngine;

namespace StartApp {

	public class StartAppWrapper {

		public interface AdDisplayListener {
			void adHidden();
			void adDisplayed();
			void adClicked();
		}

		static bool adReady;

		public static void loadAd() {
			Debug.Log("StartApp: ad loaded");
			adReady = true;
		}

		// A readied ad is shown, then closed by the viewer; it is used up.
		public static void showAd(AdDisplayListener listener) {
			if (!adReady) {
				Debug.Log("StartApp: no ad loaded");
				return;
			}
			adReady = false;
			Debug.Log("StartApp: ad shown");
			listener.adDisplayed();
			listener.adHidden();
		}
	}
}
