// Stand-in for the Google Mobile Ads (AdMob) SDK, which is not rebuilt here: an interstitial loads
// off the calling thread a moment after LoadAd, then shows as a viewer would, opened and closed.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosed;

		readonly string adUnitId;
		bool loaded, destroyed;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("AdMob: loading " + adUnitId);
			Task.Delay(100).ContinueWith(t => {
				if (destroyed) {
					return;
				}
				loaded = true;
				AdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		// A destroyed interstitial is released: it neither loads nor shows.
		public void Destroy() {
			destroyed = true;
			loaded = false;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (!loaded) {
				return;
			}
			loaded = false;
			Debug.Log("AdMob: ad shown " + adUnitId);
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
			Debug.Log("AdMob: ad closed");
		}
	}
}
