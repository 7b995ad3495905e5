/*
 * Tracks the run's distance and coin total in statics shared by every coin. It hides a coin when
 * the player touches it and shows it again once the chosen player is more than 30 units ahead. It
 * also raises GestureSwip.powerCatchSpeed in steps as distance grows on each of the four levels.
 * Start picks the player to follow from PlayerAndWorldSelection.count. Update advances meterps at
 * most once per frame across all coins, then applies the speed ladder. The static StoreHighscore
 * methods save meterps under a per-level PlayerPrefs key.
 */
using UnityEngine;

public class CoinManagement : MonoBehaviour {

	/// <summary>
	/// Shared by every coin instance; each pickup adds 10, so five pickups give 50.
	/// </summary>
	public static int coin = 0;
	/// <summary>
	/// Distance for the current run, summed from frame times; read by the speed ladder in Update
	/// and by the StoreHighscore methods.
	/// </summary>
	public static float meterps = 0.0f;
	// The frame that last added to meterps, so the coins add one frame's distance between them.
	static int lastFrame = -1;
	public GameObject playerone;
	public GameObject playertwo;
	public GameObject playerthree;
	public GameObject playerfour;

		
	/// <summary>
	/// The player object this coin compares its z position against; set once in Start.
	/// </summary>
	protected GameObject target;
	/// <summary>
	/// Sets the starting catch speed of 48, which stays in force until meterps passes the first
	/// threshold of the loaded level's ladder. It also removes the PlayerPrefs key "highscore",
	/// which is separate from the per-level keys written below.
	/// </summary>
	void Awake() {

		PlayerPrefs.DeleteKey("highscore");
		GestureSwip.powerCatchSpeed = 48;

	}
	// Use this for initialization
	void Start () {
	
		// Maps the selection index 0 to 3 onto the four assigned players; any other value leaves
		// target unset, and Update reads target every frame.
		if (PlayerAndWorldSelection.count == 0) {
			target = playerone;
		} else if (PlayerAndWorldSelection.count == 1) {
			target = playertwo;
		} else if (PlayerAndWorldSelection.count == 2) {
			target = playerthree;
		} else if (PlayerAndWorldSelection.count == 3) {
			target = playerfour;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Distance only grows while isMove is false or the player is jumping or sliding, and not
		// during the death animation or the save-me state.
		if (GestureSwip.isMove == false || GestureSwip.jumping == true || GestureSwip.isSlide == true) {
			if(!GestureSwip.stopDeathAnim && !SaveMe._issave && lastFrame != Time.frameCount){
				lastFrame = Time.frameCount;
				// Summing frame times means meterps rises by about 1 for each second of play,
				// whatever the frame rate.
				meterps  += Time.smoothDeltaTime;
			}
		}

		// Once the player is more than 30 units past this coin along z, the coin becomes visible
		// and collectable again, undoing the hide in OnTriggerEnter; for a coin at z 100 this
		// happens when the player passes z 130.
		if (this.transform.position.z + 30 < target.transform.position.z) {
			this.gameObject.collider.enabled = true;
			this.gameObject.renderer.enabled = true;

		}


		// Each level's ladder is its own if/else chain guarded by the scene name, so only the
		// chain for the loaded scene can change the speed. Bounds are strict on both sides: with
		// meterps at exactly 100 no branch matches, and the speed set on an earlier frame is kept.
		// Example: on LevelOne at meterps 250 the third branch sets 56.
		if(Application.loadedLevelName == "LevelOne" && meterps >50 && meterps <100) {
			
			GestureSwip.powerCatchSpeed = 50;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >100 && meterps <200) {
			
			GestureSwip.powerCatchSpeed = 54;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >200 && meterps <300) {
			
			GestureSwip.powerCatchSpeed = 56;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >300 && meterps <400) {
		
			GestureSwip.powerCatchSpeed = 58;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >400 && meterps <500) {
			
			GestureSwip.powerCatchSpeed = 60;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >500 && meterps <600) {
			
			GestureSwip.powerCatchSpeed = 62;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >600 && meterps <700) {
			
			GestureSwip.powerCatchSpeed = 66;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >700 && meterps <800) {
		
			GestureSwip.powerCatchSpeed = 70;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >800 && meterps <900) {
			
			GestureSwip.powerCatchSpeed = 72;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >900 && meterps <1000) {
		
			GestureSwip.powerCatchSpeed = 74;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >1000 && meterps <1100) {
		
			GestureSwip.powerCatchSpeed = 76;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >1100 && meterps <1200) {
			
			GestureSwip.powerCatchSpeed = 78;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >1200 && meterps <1300) {
			
			GestureSwip.powerCatchSpeed = 80;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >1300 && meterps <1400) {
	
			GestureSwip.powerCatchSpeed = 83;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >1400 && meterps <1500) {
			
			GestureSwip.powerCatchSpeed = 85;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >1500 && meterps <2000) {
			
			// From here the LevelOne bands widen to 500 and then 1000 units instead of 100.
			GestureSwip.powerCatchSpeed = 88;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >2000 && meterps <3000) {
			
			GestureSwip.powerCatchSpeed = 94;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >3000 && meterps <4000) {
		
			GestureSwip.powerCatchSpeed = 102;
		}else	if(Application.loadedLevelName == "LevelOne" && meterps >4000 && meterps <400000) {
			
			// Top step of LevelOne; above 400000 no branch matches and 110 stays in force.
			GestureSwip.powerCatchSpeed = 110;
		}
	


		// LevelTwo climbs faster than LevelOne, in steps of 4 up to 72 at 500 to 600, with bands
		// widening to 200 and 400 units after 800. For meterps 1500 the 1400 to 1800 band gives
		// 96.
		if(Application.loadedLevelName == "LevelTwo" && meterps >50 && meterps <100) {
			
			GestureSwip.powerCatchSpeed = 52;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >100 && meterps <200) {
			
			GestureSwip.powerCatchSpeed = 56;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >200 && meterps <300) {
			
			GestureSwip.powerCatchSpeed = 60;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >300 && meterps <400) {
			
			GestureSwip.powerCatchSpeed = 64;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >400 && meterps <500) {
			
			GestureSwip.powerCatchSpeed = 68;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >500 && meterps <600) {
			
			GestureSwip.powerCatchSpeed = 72;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >600 && meterps <700) {
			
			GestureSwip.powerCatchSpeed = 74;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >700 && meterps <800) {
			
			GestureSwip.powerCatchSpeed = 76;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >800 && meterps <1000) {
			
			GestureSwip.powerCatchSpeed = 79;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >1000 && meterps <1200) {
			
			GestureSwip.powerCatchSpeed = 84;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >1200 && meterps <1400) {
			
			GestureSwip.powerCatchSpeed = 90;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >1400 && meterps <1800) {
			
			GestureSwip.powerCatchSpeed = 96;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >1800 && meterps <2200) {
			
			GestureSwip.powerCatchSpeed = 102;
		}else	if(Application.loadedLevelName == "LevelTwo" && meterps >2200 && meterps <250000) {
			
			GestureSwip.powerCatchSpeed = 112;
		}
	
		// LevelThree has no band below 100, so its speed stays at the 48 set in Awake for the
		// first 100 units of distance.
		if(Application.loadedLevelName == "LevelThree" && meterps >100 && meterps <200) {
			
			GestureSwip.powerCatchSpeed = 55;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >200 && meterps <300) {
			
			GestureSwip.powerCatchSpeed = 58;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >300 && meterps <400) {
			
			GestureSwip.powerCatchSpeed = 62;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >400 && meterps <500) {
			
			GestureSwip.powerCatchSpeed = 65;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >500 && meterps <600) {
			
			GestureSwip.powerCatchSpeed = 74;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >600 && meterps <700) {
			
			GestureSwip.powerCatchSpeed = 78;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >700 && meterps <800) {
			
			GestureSwip.powerCatchSpeed = 80;
		}else	if(Application.loadedLevelName == "LevelThree" && meterps >800 && meterps <100000) {
			
			GestureSwip.powerCatchSpeed = 83;
		}
	

		// LevelFour starts its ladder just above 1, so the speed reaches 60 almost at once; the
		// 1100 to 1200 range is split into two 50-unit bands giving 85 and 87.
		if(Application.loadedLevelName == "LevelFour" && meterps >1 && meterps <100) {
			
			GestureSwip.powerCatchSpeed = 60;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >100 && meterps <200) {
			
			GestureSwip.powerCatchSpeed = 62;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >200 && meterps <300) {
			
			GestureSwip.powerCatchSpeed = 66;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >300 && meterps <400) {
			
			GestureSwip.powerCatchSpeed = 68;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >400 && meterps <500) {
			
			GestureSwip.powerCatchSpeed = 70;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >500 && meterps <600) {
			
			GestureSwip.powerCatchSpeed = 72;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >600 && meterps <700) {
			
			GestureSwip.powerCatchSpeed = 74;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >700 && meterps <800) {
			
			GestureSwip.powerCatchSpeed = 76;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >800 && meterps <900) {
			
			GestureSwip.powerCatchSpeed = 78;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >900 && meterps <1000) {
			
			GestureSwip.powerCatchSpeed = 80;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >1000 && meterps <1100) {
			
			GestureSwip.powerCatchSpeed = 82;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >1100 && meterps <1150) {
			
			GestureSwip.powerCatchSpeed = 85;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >1150 && meterps <1200) {
			
			GestureSwip.powerCatchSpeed = 87;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >1200 && meterps <1800) {
			
			GestureSwip.powerCatchSpeed = 91;
		}else	if(Application.loadedLevelName == "LevelFour" && meterps >1800 && meterps <200000) {
			
			GestureSwip.powerCatchSpeed = 93;
		}
	
	

	}
	
	/// <summary>
	/// Only objects tagged Player collect the coin. The coin is hidden and its collider turned off,
	/// so it cannot fire again until Update re-enables it. The coin sound is then requested from
	/// the shared GameController and 10 is added to the total.
	/// </summary>
	void OnTriggerEnter(Collider other){
		
		if (other.gameObject.tag == "Player") {
			this.gameObject.collider.enabled = false;
			this.gameObject.renderer.enabled = false;
			GameController.getInstance ().CoinSound ();
			coin += 10;
        }
    }
	/// <summary>
	/// Saves meterps as LevelOne's best when it is at least the stored value. PlayerPrefs.GetFloat
	/// yields 0 for a missing key, so the first call stores any distance of 0 or more. The other
	/// three methods do the same under their own keys.
	/// </summary>
	public static void StoreHighscoreLevelOne() {
		float highscore = PlayerPrefs.GetFloat("highscorelevelone");
		if (highscore <= meterps) {
			PlayerPrefs.SetFloat("highscorelevelone", meterps);
		}
	}
	public static void StoreHighscoreLevelTwo() {
		float highscore = PlayerPrefs.GetFloat("highscoreleveltwo");
		if (highscore <= meterps) {
			PlayerPrefs.SetFloat("highscoreleveltwo", meterps);
		}
	}	
	public static void StoreHighscoreLevelThree() {
		float highscore = PlayerPrefs.GetFloat("highscorelevelthree");
		if (highscore <= meterps) {
			PlayerPrefs.SetFloat("highscorelevelthree", meterps);
		}
	}	
	public static void StoreHighscoreLevelFour() {
		float highscore = PlayerPrefs.GetFloat("highscorelevelfour");
		if (highscore <= meterps) {
			PlayerPrefs.SetFloat("highscorelevelfour", meterps);
		}
	}	
}
