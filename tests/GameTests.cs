using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The scripts share statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene as example/Program.cs does: the lasting controller, a level with the four
// players and a coin at z 0, and the Unity messages sent with SendMessage.
public class GameTests : IDisposable {
	/// <summary>
	/// Receives every Debug.Log line, since Debug.Log writes to the console that the constructor
	/// redirects here.
	/// </summary>
	StringWriter log = new StringWriter();
	readonly GameObject controllerObject = new GameObject("GameController");
	readonly GameController controller;
	readonly GameObject[] players = new GameObject[4];
	readonly GameObject coinObject;

	public GameTests() {
		// Statics and PlayerPrefs keep their values from earlier tests, so each one is set back
		// here; "removeads" is deleted because NoFullScreenAdOnceAdsAreRemoved sets it.
		Console.SetOut(log);
		Time.timeScale = 1;
		CoinManagement.coin = 0;
		CoinManagement.meterps = 0;
		GestureSwip.isMove = GestureSwip.jumping = GestureSwip.isSlide = GestureSwip.stopDeathAnim = false;
		SaveMe._issave = SaveMe._savedplayer = false;
		MenuController.soundsave = 0;
		StartNotification.pause = false;
		PlayerAndWorldSelection.count = 0;
		PlayerPrefs.DeleteKey("removeads");

		controllerObject.AddComponent<AudioSource>();
		controllerObject.AddComponent<AudioListener>();
		controller = controllerObject.AddComponent<GameController>();
		controller.buttonclick = new AudioClip { name = "buttonclick" };
		controller.playercollide = new AudioClip { name = "playercollide" };
		controller.coinsound = new AudioClip { name = "coinsound" };
		controllerObject.SendMessage("Awake");
		controllerObject.SendMessage("Start");
		// Runs after the controller's Start, as in the example, so the controller's own sound and
		// listener calls see LevelOne.
		Application.LoadLevel("LevelOne");

		for (int i = 0; i < 4; i++) {
			players[i] = new GameObject("player" + i) { tag = "Player" };
			players[i].AddComponent<Collider>();
		}
		coinObject = AddCoin();
	}

	/// <summary>
	/// Builds a coin at z 0 that knows all four players and runs its Awake and Start, so each coin
	/// is ready before a test touches it.
	/// </summary>
	GameObject AddCoin() {
		GameObject coinObject = new GameObject("coin");
		coinObject.AddComponent<Collider>();
		coinObject.AddComponent<Renderer>();
		CoinManagement coin = coinObject.AddComponent<CoinManagement>();
		coin.playerone = players[0];
		coin.playertwo = players[1];
		coin.playerthree = players[2];
		coin.playerfour = players[3];
		coinObject.SendMessage("Awake");
		coinObject.SendMessage("Start");
		return coinObject;
	}

	// One frame of the engine's loop: each coin gets its Update.
	static void Frame(params GameObject[] coins) {
		Time.frameCount++;
		foreach (GameObject coin in coins) coin.SendMessage("Update");
	}

	/// <summary>
	/// The controller outlasts LoadLevel, so it is removed here or the next test's controller would
	/// meet it; the players and coins go with the next test's LoadLevel.
	/// </summary>
	public void Dispose() {
		UnityEngine.Object.Destroy(controllerObject);
	}

	string Log() {
		// Locking Console.Out, the writer that SetOut installed, keeps a read or a clear from
		// overlapping a line logged from the ad load's thread.
		lock (Console.Out) return log.ToString();
	}

	void ClearLog() {
		lock (Console.Out) log.GetStringBuilder().Clear();
	}

	void WaitForLog(string text) {
		// Polls every 50 ms, up to 100 times (about 5 s), for a line logged from another thread,
		// then asserts so that a miss fails.
		for (int i = 0; i < 100 && !Log().Contains(text); i++) Thread.Sleep(50);
		Assert.Contains(text, Log());
	}

	[Fact]
	public void PlayerPicksUpCoinAndAnotherColliderDoesNot() {
		// A collider whose object keeps the default "Untagged" tag must leave the coin shown and
		// the count at 0.
		GameObject rock = new GameObject("rock");
		rock.AddComponent<Collider>();
		coinObject.SendMessage("OnTriggerEnter", rock.collider);
		Assert.True(coinObject.renderer.enabled);
		Assert.Equal(0, CoinManagement.coin);

		coinObject.SendMessage("OnTriggerEnter", players[0].collider);
		Assert.False(coinObject.collider.enabled);
		Assert.False(coinObject.renderer.enabled);
		// One pickup is worth 10 coins.
		Assert.Equal(10, CoinManagement.coin);
		Assert.Contains("AudioSource: plays coinsound", Log());
	}

	[Fact]
	public void CoinIsShownAgainOnceTheChosenPlayerIsMoreThan30Past() {
		// Start is sent again so the coin picks up player 2 as the chosen one.
		PlayerAndWorldSelection.count = 2;
		coinObject.SendMessage("Start");
		coinObject.SendMessage("OnTriggerEnter", players[2].collider);
		players[0].transform.position = new Vector3(0, 0, 100);
		// The coin sits at z 0; player 0 at 100 is ignored because only the chosen player counts,
		// and at exactly 30 the coin stays hidden.
		players[2].transform.position = new Vector3(0, 0, 30);
		coinObject.SendMessage("Update");
		Assert.False(coinObject.renderer.enabled);

		// At 30.5, more than 30 past the coin, both collider and renderer come back on.
		players[2].transform.position = new Vector3(0, 0, 30.5f);
		coinObject.SendMessage("Update");
		Assert.True(coinObject.collider.enabled);
		Assert.True(coinObject.renderer.enabled);
	}

	[Fact]
	public void DistanceGrowsOneFrameWhileIdleJumpingOrSlidingAndOnlyInLivePlay() {
		GameObject secondCoin = AddCoin();
		Frame(coinObject, secondCoin);
		GestureSwip.isMove = true;
		// Two frames leave 1/30: one frame's smoothDeltaTime (1 over the 30 a second that Start
		// sets), counted once although two coins update.
		Frame(coinObject, secondCoin);
		Assert.Equal(1f / 30, CoinManagement.meterps, 5);
		GestureSwip.jumping = true;
		Frame(coinObject, secondCoin);
		Assert.Equal(2f / 30, CoinManagement.meterps, 5);

		// Each of these three states alone must stop the distance: the death animation, the
		// save-me flow and a timeScale of 0.
		GestureSwip.stopDeathAnim = true;
		Frame(coinObject);
		GestureSwip.stopDeathAnim = false;
		SaveMe._issave = true;
		Frame(coinObject);
		SaveMe._issave = false;
		Time.timeScale = 0;
		Frame(coinObject);
		Assert.Equal(2f / 30, CoinManagement.meterps, 5);
	}

	[Fact]
	public void AwakeResetsChaseSpeedAndDeletesOnlyTheGenericHighscore() {
		GestureSwip.powerCatchSpeed = 90;
		// The generic key goes on Awake; the per-level key must survive it.
		PlayerPrefs.SetFloat("highscore", 5);
		PlayerPrefs.SetFloat("highscorelevelone", 5);
		coinObject.SendMessage("Awake");

		Assert.Equal(48f, GestureSwip.powerCatchSpeed);
		Assert.False(PlayerPrefs.HasKey("highscore"));
		Assert.True(PlayerPrefs.HasKey("highscorelevelone"));
	}

	[Theory]
	[InlineData("LevelOne", 250, 56)]
	[InlineData("LevelTwo", 250, 60)]
	[InlineData("LevelThree", 250, 58)]
	[InlineData("LevelThree", 99, 48)]
	[InlineData("LevelFour", 50, 60)]
	public void ChaseSpeedFollowsTheLoadedLevelsTable(string level, float meters, float speed) {
		Application.loadedLevelName = level;
		CoinManagement.meterps = meters;
		coinObject.SendMessage("Update");

		Assert.Equal(speed, GestureSwip.powerCatchSpeed);
	}

	[Fact]
	public void ChaseSpeedAtAnExactBoundaryKeepsTheLastSpeed() {
		GestureSwip.isMove = true;
		CoinManagement.meterps = 99;
		coinObject.SendMessage("Update");
		CoinManagement.meterps = 100;
		// On LevelOne, 99 meters sets 50; at exactly 100 the speed stays 50.
		coinObject.SendMessage("Update");

		Assert.Equal(50f, GestureSwip.powerCatchSpeed);
	}

	[Fact]
	public void HighScoresAreStoredPerLevelAndAHigherStoredOneIsKept() {
		Action[] stores = { CoinManagement.StoreHighscoreLevelOne, CoinManagement.StoreHighscoreLevelTwo,
			CoinManagement.StoreHighscoreLevelThree, CoinManagement.StoreHighscoreLevelFour };
		string[] keys = { "highscorelevelone", "highscoreleveltwo", "highscorelevelthree", "highscorelevelfour" };
		for (int i = 0; i < 4; i++) {
			// The key is deleted first because PlayerPrefs keeps scores from other tests; storing
			// 300 + i and then 200 must leave 300 + i.
			PlayerPrefs.DeleteKey(keys[i]);
			CoinManagement.meterps = 300 + i;
			stores[i]();
			CoinManagement.meterps = 200;
			stores[i]();
			Assert.Equal(300f + i, PlayerPrefs.GetFloat(keys[i]));
		}
	}

	[Fact]
	public void AwakeAndStartSetUpTheControllerAndItsServices() {
		Assert.Same(controller, GameController.getInstance());
		Assert.Equal(30, Application.targetFrameRate);
		// False because the constructor deleted "removeads".
		Assert.False(controller.AdsRemoved);
		foreach (string call in new[] { "RevMob: session started", "Supersonic: init", "Supersonic: app started",
				"Appnext: ad cached", "StartApp: ad loaded" }) {
			Assert.Contains(call, Log());
		}
	}

	[Fact]
	public void AControllerInALaterSceneDestroysItselfAndTheFirstLasts() {
		GameObject copy = new GameObject("GameController");
		copy.AddComponent<AudioSource>();
		copy.AddComponent<AudioListener>();
		copy.AddComponent<GameController>();
		copy.SendMessage("Awake");

		Assert.True(copy == null);
		Assert.Same(controller, GameController.getInstance());
		// Splitting on the line gives 2 parts, so the session started once, from the first
		// controller only.
		Assert.Equal(2, Log().Split("RevMob: session started").Length);
	}

	[Fact]
	public void GetInstanceFindsTheControllerWhenAwakeHasNotRun() {
		// The first controller is destroyed so that getInstance can only find the new one, whose
		// Awake never ran.
		UnityEngine.Object.Destroy(controllerObject);
		GameController other = new GameObject("GameController").AddComponent<GameController>();

		Assert.Same(other, GameController.getInstance());
		// Dispose removes only the first controller, so this one is removed here.
		UnityEngine.Object.Destroy(other.gameObject);
	}

	[Fact]
	public void StartSchedulesTheDailyReminderAfterCancellingIt() {
		string text = Log();
		// The cancel line must come before the schedule line: the id is cancelled and then
		// scheduled again, repeating every 86400 s, one day.
		Assert.InRange(text.IndexOf("LocalNotification: cancels 100001"), 0, text.IndexOf("LocalNotification: 100001 in 86400 s, every 86400 s"));
		Assert.Contains(LocalNotification.scheduled[100001], new[] { "Skating Adventure is waiting for you",
			"Many Funfilled Levels are Yet to be explored ", "Beat some skater in Global Leader Board" });
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn() {
		controller.ButtonClick();
		controller.PlayerCollison();
		controller.CoinSound();
		Assert.Contains("plays buttonclick", Log());
		Assert.Contains("plays playercollide", Log());
		Assert.Contains("plays coinsound", Log());

		ClearLog();
		// 1 is a value other than the 0 that means sound on, so none of the three sounds may reach
		// AudioSource.
		MenuController.soundsave = 1;
		controller.ButtonClick();
		controller.PlayerCollison();
		controller.CoinSound();
		Assert.DoesNotContain("AudioSource", Log());
	}

	[Fact]
	public void MenuMusicAndListenerFollowTheScene() {
		controller.MenuSoundDeactive();
		Assert.False(controllerObject.GetComponent<AudioSource>().enabled);
		controller.MenuSoundActive();
		Assert.True(controllerObject.GetComponent<AudioSource>().enabled);

		// In LevelOne the listener goes off; in WorldSelection it comes back on.
		controller.GCAudioListner();
		Assert.False(controllerObject.GetComponent<AudioListener>().enabled);
		Application.loadedLevelName = "WorldSelection";
		controller.GCAudioListner();
		Assert.True(controllerObject.GetComponent<AudioListener>().enabled);
	}

	[Fact]
	public void FullScreenAdsCycleSixSlotsOneTryPerButtonClick() {
		// Seven clicks walk six slots and wrap to the first: none, AdMob, none, AdMob, RevMob,
		// StartApp, none; the second ShowFullScreenAds of each click must show nothing more.
		string[] slots = { null, "AdMob: ad closed", null, "AdMob: ad closed", "RevMob: ad shown", "StartApp: ad shown", null };
		foreach (string ad in slots) {
			ClearLog();
			controller.ButtonClick();
			controller.ShowFullScreenAds();
			controller.ShowFullScreenAds();
			if (ad == null) {
				// A null slot waits past the stub's 100 ms AdMob load, so a late show would be
				// caught.
				Thread.Sleep(200);
				Assert.DoesNotContain("ad shown", Log());
			} else {
				WaitForLog(ad);
			}
		}
	}

	[Fact]
	public void NoFullScreenAdOnceAdsAreRemoved() {
		PlayerPrefs.SetFloat("removeads", 1);
		// Start is sent again so the controller reads the new "removeads" value; six clicks cover
		// every slot.
		controllerObject.SendMessage("Start");
		for (int i = 0; i < 6; i++) {
			controller.ButtonClick();
			controller.ShowFullScreenAds();
		}
		Thread.Sleep(200);

		Assert.True(controller.AdsRemoved);
		Assert.DoesNotContain("ad shown", Log());
	}

	[Fact]
	public void SplashAdAndFreeApp() {
		controller.ShowInterstitialAdmob();
		controller.ShowSplashAds();
		controller.FreeApp();

		Assert.Contains("StartApp: ad shown", Log());
		// A later "StartApp: ad loaded" shows that a new ad is readied after the splash ad is
		// shown.
		Assert.Contains("StartApp: ad loaded", Log().Substring(Log().IndexOf("StartApp: ad shown")));
		Assert.Contains("RevMob: opens the link", Log());
	}

	// Each callback's timeScale and pause, then whether OnApplicationPause still freezes the game
	// (it does not while AdsDisplayed is set).
	void CheckAdCallback(Action callback, float timeScale, bool pause, bool adShowing) {
		callback();
		Assert.Equal(timeScale, Time.timeScale);
		Assert.Equal(pause, StartNotification.pause);
		// timeScale is put back to 1 first, so a freeze by OnApplicationPause shows as 0.
		Time.timeScale = 1;
		controllerObject.SendMessage("OnApplicationPause", true);
		Assert.Equal(adShowing, Time.timeScale == 1);
	}

	[Fact]
	public void AdCallbacksHoldTheGameWhileAnAdShows() {
		CheckAdCallback(controller.adDisplayed, 0, true, true);
		CheckAdCallback(controller.adHidden, 1, false, false);
		// A click ends the hold just as closing does.
		CheckAdCallback(controller.adClicked, 1, false, false);
		CheckAdCallback(() => controller.AdDisplayed("Fullscreen"), 0, true, true);
		CheckAdCallback(() => controller.UserClosedTheAd("Fullscreen"), 1, false, false);
		CheckAdCallback(() => controller.AdDisplayed("Fullscreen"), 0, true, true);
		CheckAdCallback(() => controller.UserClickedInTheAd("Fullscreen"), 1, false, false);
		CheckAdCallback(() => controller.HandleAdOpened(null, EventArgs.Empty), 0, true, true);
		CheckAdCallback(() => controller.HandleAdClosed(null, EventArgs.Empty), 1, false, false);

		controller.pauseGame();
		Assert.True(StartNotification.pause);
		controller.resumeGame();
		Assert.False(StartNotification.pause);
	}

	[Fact]
	public void AppPauseFreezesLivePlay() {
		// In LevelOne with no death, save-me or menu state, pausing the app freezes play.
		controllerObject.SendMessage("OnApplicationPause", true);

		Assert.Equal(0f, Time.timeScale);
		Assert.True(StartNotification.pause);
	}

	[Fact]
	public void AppPauseDoesNotFreezeDeathOrSaveMeFlowOrMenu() {
		GestureSwip.stopDeathAnim = true;
		controllerObject.SendMessage("OnApplicationPause", true);
		GestureSwip.stopDeathAnim = false;
		SaveMe._issave = true;
		controllerObject.SendMessage("OnApplicationPause", true);
		SaveMe._issave = false;
		SaveMe._savedplayer = true;
		controllerObject.SendMessage("OnApplicationPause", true);
		SaveMe._savedplayer = false;
		// The menu scene's name alone must keep the game running.
		Application.loadedLevelName = "MenuController";
		controllerObject.SendMessage("OnApplicationPause", true);

		Assert.Equal(1f, Time.timeScale);
		Assert.False(StartNotification.pause);
	}
}
