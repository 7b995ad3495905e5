// The start: plays the Unity engine's part for one run of a level, as its scenes would hold and drive
// the game's scripts. Usage: dotnet run --project example -- [level] [player] [seconds]
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

string level = args.Length > 0 ? args[0] : "LevelOne";
int player = args.Length > 1 ? int.Parse(args[1]) : 0;
int seconds = args.Length > 2 ? int.Parse(args[2]) : 60;

// The lasting controller object, as the first scene holds it.
GameObject controllerObject = new GameObject("GameController");
controllerObject.AddComponent<AudioSource>();
controllerObject.AddComponent<AudioListener>();
GameController controller = controllerObject.AddComponent<GameController>();
controller.buttonclick = new AudioClip { name = "buttonclick" };
controller.playercollide = new AudioClip { name = "playercollide" };
controller.coinsound = new AudioClip { name = "coinsound" };
controllerObject.SendMessage("Awake");
controllerObject.SendMessage("Start");

Application.LoadLevel(level);
controller.MenuSoundDeactive();
controller.GCAudioListner();

// The level's scene: four players and a row of ten coins along z.
PlayerAndWorldSelection.count = player;
GameObject[] players = new GameObject[4];
for (int i = 0; i < 4; i++) {
	players[i] = new GameObject("player" + i) { tag = "Player" };
	players[i].AddComponent<Collider>();
}
List<GameObject> coins = new List<GameObject>();
for (int i = 1; i <= 10; i++) {
	GameObject coinObject = new GameObject("coin" + i);
	coinObject.transform.position = new Vector3(0, 0, 10 * i);
	coinObject.AddComponent<Collider>();
	coinObject.AddComponent<Renderer>();
	CoinManagement coin = coinObject.AddComponent<CoinManagement>();
	coin.playerone = players[0];
	coin.playertwo = players[1];
	coin.playerthree = players[2];
	coin.playerfour = players[3];
	coins.Add(coinObject);
}
coins.ForEach(g => g.SendMessage("Awake"));
coins.ForEach(g => g.SendMessage("Start"));
List<GameObject> scene = new List<GameObject>(coins) { controllerObject };

// The run at 30 frames a second: the player moves forward, the physics reports the coins it reaches.
const float speed = 20f;
Transform runner = players[player].transform;
for (int frame = 0; frame < seconds * 30; frame++) {
	Time.frameCount++;
	float from = runner.position.z;
	runner.position = new Vector3(0, 0, from + speed / 30);
	foreach (GameObject coinObject in coins) {
		float z = coinObject.transform.position.z;
		if (coinObject.collider.enabled && from < z && z <= runner.position.z) {
			coinObject.SendMessage("OnTriggerEnter", players[player].collider);
		}
	}
	scene.ForEach(g => g.SendMessage("Update"));
}

// The run ends; then the buttons, the ads and the phone's pause.
controller.PlayerCollison();
for (int i = 0; i < 6; i++) {
	controller.ButtonClick();
	controller.ShowFullScreenAds();
	Thread.Sleep(300); // an AdMob load finishes a moment later
}
controller.ShowSplashAds();
controller.FreeApp();
controllerObject.SendMessage("OnApplicationPause", true);

typeof(CoinManagement).GetMethod("StoreHighscore" + level).Invoke(null, null);
Debug.Log("coins: " + CoinManagement.coin);
Debug.Log("distance: " + CoinManagement.meterps);
Debug.Log("chase speed: " + GestureSwip.powerCatchSpeed);
Debug.Log("high score: " + PlayerPrefs.GetFloat("highscore" + level.ToLower()));
Debug.Log("timeScale: " + Time.timeScale);
Debug.Log("pause: " + StartNotification.pause);
