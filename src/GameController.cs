/*
 * Keeps one GameController alive across scenes to play the click, collision and coin sounds,
 * switch the menu music and AudioListener by scene, schedule a daily repeating reminder, and drive
 * full-screen ads from several SDKs. Awake enforces a single instance, and getInstance finds it
 * for other scripts. Start sets up the ad SDKs, the remove-ads flag and the notification. Each ad
 * display callback freezes the game by setting Time.timeScale to 0 and StartNotification.pause to
 * true, and each close or click callback undoes both.
 */
using UnityEngine;
using StartApp;
using System.Collections.Generic;
using GoogleMobileAds.Api;


/*
This manages all the required game sounds, the daily reminder notification
 and all ad related calls.
*/

public class GameController : MonoBehaviour, StartApp.StartAppWrapper.AdDisplayListener, IRevMobListener {
	
	public static float meterps = 0.0f;

	/// <summary>
	/// Singleton reference; set in Awake by the first instance and looked up lazily by getInstance.
	/// </summary>
	private static GameController _instance = null;
	// Menu Music
	private AudioSource menubgsound;
	//Game Controller Audio-Level Menu,Player Selection,World Selection
	private AudioListener gcaudiolisner;
	//is wifi or not
	private bool isWIFI;

	//Ads Counter
	private int AdsCounter;
	private int VideoAdsCounter;

	//Remove Ads
	public bool AdsRemoved = false;
	/// <summary>
	/// Blocks further ShowFullScreenAds calls until ButtonClick clears it, so at most one ad
	/// request is made per button press.
	/// </summary>
	private bool AdsRequested;
	/// <summary>
	/// True while an ad is on screen; OnApplicationPause checks it so that going to the background
	/// during an ad does not pause gameplay.
	/// </summary>
	private bool AdsDisplayed;

	//AdmobAds
	private InterstitialAd interstitialAdmob;
	
	//Sounds
	public AudioClip buttonclick;
	public AudioClip playercollide;
	public AudioClip coinsound;

	bool firstTime = true;

	private RevMob revmob;
	/// <summary>
	/// Platform-keyed app ids passed to RevMob.Start in Awake.
	/// </summary>
	private static readonly Dictionary<string, string> REVMOB_APP_IDS =
		new Dictionary<string, string>() {
			{ "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
			{ "IOS", 	"YOUR_REVMOB_IOS_APP_ID" }
	};

	public static GameController getInstance() {

		// Falls back to a scene search when no instance has registered yet; returns null if none
		// exists.
		if (_instance == null) {
			
			_instance = FindObjectOfType(typeof(GameController)) as GameController;
		}
		return _instance;

	}

	void Awake() {


		
		// A copy placed in a later scene destroys itself, so only the first object lasts.
		if (_instance != null && _instance != this) {
			Destroy(gameObject);
			return;
		}
		firstTime = true;
		// RevMob is started only on the instance that survives the duplicate check, before it
		// registers itself.
		revmob = RevMob.Start(REVMOB_APP_IDS, "GameController");
		_instance = this;

		// The object persists across scenes.
		DontDestroyOnLoad(transform.gameObject);
	
		//Audio Sources and AudioListeners
		menubgsound = GetComponent<AudioSource>();
		gcaudiolisner = GetComponent<AudioListener>();

		//Targetframe
		Application.targetFrameRate = 30;
		AdsCounter = 0;
		VideoAdsCounter = 0;
		AdsDisplayed = false;
	}

	void OnDestroy() {

	}
	
	// Use this for initialization
	void Start () {
		
		AdsRequested = false;
		Supersonic.init ();
		Supersonic.reportAppStarted ();

		//Remove Ads stored in player preference
		if (!PlayerPrefs.HasKey("removeads")) {
			AdsRemoved = false;
		} else {
			// Any stored value under removeads, even 0, turns ads off, and ShowFullScreenAds then
			// returns before touching its counter.
			AdsRemoved = true;
		}

		appnextAndroid.cacheAd("YOUR_APPNEXT_PLACEMENT_ID");


		StartAppWrapper.loadAd();

		//Push notification ID: 100001
		string notificationMessage = "Skating Adventure is waiting for you";
		// Random.Range with int arguments excludes the upper bound, so this yields 1, 2 or 3 and
		// the default case is not reached.
		int randomNotify = Random.Range (1, 4);
		switch (randomNotify) {
		case 1:
			notificationMessage = "Skating Adventure is waiting for you";
			break;
		case 2:
			notificationMessage = "Many Funfilled Levels are Yet to be explored ";
			break;
		case 3:
			notificationMessage = "Beat some skater in Global Leader Board";
			break;
		default: notificationMessage = "Skating Adventure is waiting for you";
		break;

		}
			
		// Cancelling id 100001 first means each launch replaces the previous schedule instead of
		// adding another; the reminder first fires after 86400 seconds, one day, and repeats
		// daily.
		LocalNotification.CancelNotification(100001);
		LocalNotification.SendRepeatingNotification(100001, 86400, 86400, "Trafice Skate 3D", notificationMessage, new Color32(0xff, 0x11, 0x44, 255), true, true, true, "");

			
		// Anything other than a carrier data connection, including no connection at all, is
		// treated as Wi-Fi; isWIFI is only read by the log line in ShowFullScreenAds.
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
			isWIFI = false;
		} else {
						
						isWIFI = true;
				}

	}

	void Update() {


	}

	//Player Collide Sound
	public void PlayerCollison() {

		// Sounds play only when MenuController.soundsave is 0; PlayClipAtPoint uses a temporary
		// source, so overlapping sounds do not cut each other off.
		if (MenuController.soundsave == 0) {
			AudioSource.PlayClipAtPoint(playercollide, transform.position, 1.0f);

		}
	}

	//ButtonClickSound
	public void ButtonClick() {
		// Clearing AdsRequested here re-arms ShowFullScreenAds, which is allowed one request per
		// button click.
		AdsRequested = false;

		if (MenuController.soundsave == 0) {
			AudioSource.PlayClipAtPoint(buttonclick, transform.position, 1.0f);
		}
	}

	//CoinSound
	public void CoinSound() {

		if (MenuController.soundsave == 0) {
			AudioSource.PlayClipAtPoint(coinsound, transform.position, 1.0f);
		}
	}
	//MenuSound
	public void MenuSoundActive() {

		menubgsound.enabled = true;
	}

	//Not Playing in game
	public void MenuSoundDeactive() {

		menubgsound.enabled = false;
	}

	//So that Menu and Other game Scene Can Use there own AudioListner
	public void GCAudioListner() {

		// Level scenes use their own listener, so this one is turned off there and back on in the
		// three menu scenes; any other scene name leaves it as it was.
		if (Application.loadedLevelName == "LevelOne" || Application.loadedLevelName == "LevelTwo" || Application.loadedLevelName == "LevelThree" || Application.loadedLevelName == "LevelFour") {
			gcaudiolisner.enabled = false;
		} else if(Application.loadedLevelName == "MenuController" || Application.loadedLevelName == "PlayerSelection" || Application.loadedLevelName == "WorldSelection") {
				gcaudiolisner.enabled = true;
		}
	}

	void OnApplicationPause(bool pauseStatus) {

		if (pauseStatus) {
            // Pauses only when the app goes to the background during a level, with no ad up and
            // neither the death animation nor a save-me state active. Returning to the foreground
            // changes nothing here, so timeScale and StartNotification.pause stay as set.
            if (!AdsDisplayed)
            {
				if (Application.loadedLevelName == "LevelOne" || Application.loadedLevelName == "LevelTwo" || Application.loadedLevelName == "LevelThree" || Application.loadedLevelName == "LevelFour")
				{
					if(!GestureSwip.stopDeathAnim && !SaveMe._issave && !SaveMe._savedplayer){

						StartNotification.pause = true; 

						Time.timeScale = 0;
					}
				}
			}
		} else {

		}

		}

	public void FreeApp() {

		revmob.OpenLink ();
	}

	//Full Screen Ads Changed
	public void ShowFullScreenAds() {
		Debug.Log ("ShowFullScreenAds "+AdsCounter +"WIFI "+ isWIFI+" AdsRequested "+AdsRequested);
		
		// Returns before incrementing, so removed ads or an outstanding request leave the cycle
		// position unchanged.
		if (AdsRemoved || AdsRequested) {
			return;
		}
	    
		AdsRequested = true;
		
		// Cycle by call count: calls 1 and 3 show nothing, 2 and 4 load an AdMob interstitial, 5
		// shows RevMob, and 6 shows StartApp. Example: on the sixth call StartApp shows, the check
		// below resets the counter to 0, and the seventh call counts as 1 again.
		AdsCounter++;
		if (AdsCounter == 6) {
			StartAppWrapper.showAd(this);
			// Loading right after showing keeps a StartApp ad ready for the next sixth call or
			// splash.
			StartAppWrapper.loadAd();
		} else if (AdsCounter == 5) {
			revmob.ShowFullscreen();
			Debug.Log ("ShowFullScreenAds Revmobe ");
		}  else if (AdsCounter == 4|| AdsCounter == 5|| AdsCounter == 2) {
			Debug.Log ("ShowFullScreenAds From startapp ");
			LoadInterstitialAdmob();
			
		}  else if (AdsCounter == 1) {
		} 

		if(AdsCounter>=6){
			AdsCounter = 0;
		}
	}

	//Splash Ad's Startapp
	public void ShowSplashAds() {

		StartAppWrapper.showAd(this);
		StartAppWrapper.loadAd();
	}

	//Start App
	public void adHidden () {
		// StartApp listener callbacks: hiding or clicking the ad resumes play, and display freezes
		// it.
		Debug.Log ("ShowFullScreenAds adHidden ");
		StartNotification.pause = false;
		Time.timeScale = 1;
		AdsDisplayed = false;
	}
	
	public void adDisplayed () {
		Debug.Log ("ShowFullScreenAds adDisplayed ");
		StartNotification.pause = true;
		Time.timeScale = 0;
		AdsDisplayed = true;
	}
	
	public void adClicked () {

		StartNotification.pause = false;
		Time.timeScale = 1;
		AdsDisplayed = false;
	}

	//Revmob
	public void SessionIsStarted(){Debug.Log ("Session started.");}
	public void SessionNotStarted(string revMobAdType){Debug.Log ("Session not started.");}
	public void AdDidReceive(string revMobAdType){Debug.Log ("Ad did receive.");}
	public void AdDidFail(string revMobAdType){Debug.Log ("Ad did fail.");}
	public void AdDisplayed(string revMobAdType){

		Debug.Log ("Ad displayed.");

		Time.timeScale = 0;
		AdsDisplayed = true;
		StartNotification.pause = true;
	}
	public void UserClickedInTheAd(string revMobAdType){Debug.Log ("Ad clicked.");
	
		Time.timeScale = 1;
		AdsDisplayed = false;
		StartNotification.pause = false;
	}
	public void UserClosedTheAd(string revMobAdType){Debug.Log ("Ad closed.");

		Time.timeScale = 1;
		AdsDisplayed = false;
		StartNotification.pause = false;
	}
	public void InstallDidReceive(string message){Debug.Log ("Install received");}
	public void InstallDidFail(string message){Debug.Log ("Install not received");}
	public void EulaIsShown(){Debug.Log ("Eula is displayed");}
	public void EulaAccepted(){Debug.Log ("Eula was accepted");}
	public void EulaRejected(){Debug.Log ("Eula was rejected");}

	//Appnext Banner
	public void VideoLoaded(){Debug.Log (">>> VideoLoaded");}
	public void VideoNotCompletelyLoaded(){Debug.Log (">>> VideoNotCompletelyLoaded");}
	public void VideoStarted(){Debug.Log (">>> VideoStarted");}
	public void VideoFinished(){Debug.Log (">>> VideoFinished");}
	public void RewardedVideoLoaded(){Debug.Log (">>> RewardedVideoLoaded");}
	public void RewardedVideoNotCompletelyLoaded(){Debug.Log (">>> RewardedVideoNotCompletelyLoaded");}
	public void RewardedVideoStarted(){Debug.Log (">>> RewardedVideoStarted");}
	public void RewardedVideoFinished(){Debug.Log (">>> RewardedVideoFinished");}
	public void RewardedVideoCompleted(){Debug.Log (">>> RewardedVideoCompleted");}
	public void RewardedPreRollDisplayed(){Debug.Log (">>> RewardedPreRollDisplayed");}

	/// <summary>
	/// The video callbacks also turn off this object's AudioListener while the video runs and turn
	/// it back on afterwards.
	/// </summary>
	private void OnVideoFinished(bool ad_was_shown) {

		Debug.Log ("On Video Finished");
		StartNotification.pause = false;
		Time.timeScale = 1;
		gcaudiolisner.enabled = true;
	}

	//Video Started
	private void OnVideoStarted() {
		Debug.Log ("On Video Finished");
		StartNotification.pause = true;
		gcaudiolisner.enabled = false;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Only flips StartNotification.pause; unlike the ad callbacks, it leaves Time.timeScale alone.
	/// </summary>
	public void pauseGame() {

		StartNotification.pause = true;
	}
	
	public void resumeGame() {

		StartNotification.pause = false;
	}
	public void LoadInterstitial() {
		
	}
	public void ShowInterstitial() {
		
	}
	
	//Admob AD's setup

	//Load Intestitial
	public void LoadInterstitialAdmob() {

		Debug.Log ("Load admob");
		// Any previous interstitial is destroyed before a new one replaces it, so only one AdMob
		// interstitial object is held at a time.
		if (interstitialAdmob != null) {
			interstitialAdmob.Destroy();
		}
		interstitialAdmob = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		var request = new AdRequest.Builder ().Build ();
		interstitialAdmob.LoadAd(request);

		// Handlers are attached to each new object. HandleAdLoaded shows the ad as soon as it
		// loads, so calling this method both loads and displays it.
		interstitialAdmob.AdLoaded += HandleAdLoaded;
		interstitialAdmob.AdFailedToLoad += HandleAdFailedToLoad;
		interstitialAdmob.AdOpened += HandleAdOpened;
		interstitialAdmob.AdClosed += HandleAdClosed;
	}


	public void ShowInterstitialAdmob() {
		Debug.Log ("Show admob");
		// Shows only an ad that has finished loading; otherwise the call does nothing.
		if (interstitialAdmob != null && interstitialAdmob.IsLoaded()) {
			interstitialAdmob.Show();
		}
	}

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received. admob");
		interstitialAdmob.Show ();
	}
	
	public void HandleAdFailedToLoad(object sender, System.EventArgs args)
	{
		Debug.Log ("HandleAdLoaded event received. admob");
	}
	
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		Debug.Log ("HandleAdLoaded event received. admob");
		// Opening and closing an AdMob interstitial freezes and resumes the game in the same way
		// as the other SDKs' callbacks.
		Time.timeScale = 0;
		AdsDisplayed = true;
		StartNotification.pause = true;
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		Debug.Log ("HandleAdLoaded event received.");
		Time.timeScale = 1;
		AdsDisplayed = false;
		StartNotification.pause = false;
	}


}
