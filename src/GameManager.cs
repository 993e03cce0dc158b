/*
 * Prepares the gameplay scene and passes input and outcomes through static fields. Awake reads the
 * saved Level and Truck values, activates the chosen vehicle child and places it on the cube child
 * that matches the level. Update polls flags that other scripts raise: shake end, restart and the
 * objective dialog. It clears each flag after acting so the event fires only once. Button handlers
 * set the static acceleration, brake and pause state. GameOverScenerio records the result in
 * PlayerPrefs and then loads the GameOver scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	//vehicle contorls
	public static bool vehicleBrake;
	/// <summary>
	/// Set to 1 for drive, -1 for reverse and 0 when the race button is released.
	/// </summary>
	public static float vehicleAcceleration = 0;
	//game object related
	public GameObject objectivedialog;
	public GameObject fallingStones;
	//scores
	static int totalscore;
	static int currentScore;
	//car controls
	public GameObject VehicleParent;
	int currentVehicle;
	//pausedialog
	public GameObject pausedialog;
	public GameObject Controls2d;
	public static bool isPause;
	/// <summary>
	/// Static so other scripts, such as Gear in its Start, can reach the vehicle chosen in Awake.
	/// </summary>
	public static GameObject currentlyVehiclActive;
	public GameObject CubeParent;
	public GameObject[] cubesChild;
	int currenlevel;
	// Use this for initialization

	//ads
	void Awake(){
		MoPubAds.loadAd (MoPubAds._interstitialOnRestart , MoPubAds._locGamePlay);
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
		MoPubAds.hideBanner (true);
		currenlevel = PlayerPrefs.GetInt ("Level");
		Debug.Log ("Current Level " + currenlevel);
		// The order of the children defines the level order: child 0 is the spawn point for Level
		// 1.
		cubesChild = new GameObject[CubeParent.transform.childCount];
		for(int i = 0 ; i < cubesChild.Length ; i ++){
			cubesChild[i] = CubeParent.transform.GetChild(i).gameObject;
		}
		currentVehicle = PlayerPrefs.GetInt ("Truck");
		Debug.Log ("Current Vehicle" + currentVehicle);
		currentlyVehiclActive = VehicleParent.transform.GetChild (currentVehicle).gameObject;
		// Level must be between 1 and the cube child count. For example, Level 3 uses child index
		// 2.
		currentlyVehiclActive.transform.position = cubesChild[currenlevel -1].transform.position;
		currentlyVehiclActive.transform.rotation = cubesChild [currenlevel - 1].transform.rotation;
		currentlyVehiclActive.SetActive (true);

	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (CameraShake.isCameraShakeEnd) {
			CameraShake.isCameraShakeEnd = false;
			fallingStones.SetActive (true);
		}

		if (GameConstants.onRestart == true) {
			MoPubAds.showAd (MoPubAds._interstitialOnRestart, MoPubAds._locGamePlay);
			GameConstants.onRestart =false;
		}

		if (collisionDetection.goforObjectivedialog) {
			objectivedialog.GetComponent<Animation>().Play();
			collisionDetection.goforObjectivedialog=false;
		}
	}
	//vehicle controll
	public void OnRaceButtonDown(){
		// The direction is read only when the button is pressed, so changing gear while it is held
		// takes effect on the next press.
		if (Gear.forward) {
			vehicleAcceleration = 1;
		} else if (Gear.forward == false) {
			vehicleAcceleration = -1;
		}
	}
	public void OnRaceButtonUp(){
		vehicleAcceleration = 0;
		
	}
	public void OnBrakeButtonDown(){
		vehicleBrake = true;
	}
	public void OnBrakeButtonUp(){
		vehicleBrake = false;
		
	}
	public void OnPauseButtonClick(){
		pausetheGame ();
	}
	void pausetheGame(){
		// A timeScale of 0 stops physics and deltaTime. Resume, restart and home all set it back
		// to 1 and clear isPause, so the next scene does not start frozen or with the shake cut.
		Time.timeScale = 0;
		GameManager.isPause = true;
		pausedialog.SetActive(true);
		Controls2d.SetActive (false);
		GameObject.Find ("Main Camera").GetComponent<AudioListener> ().enabled = false;
	}
	public void OnResumeButtonClick(){
		resumetheGame ();
	}
	void resumetheGame(){
		Time.timeScale = 1;
		GameManager.isPause = false;
		pausedialog.SetActive (false);
		Controls2d.SetActive (true);
		GameObject.Find ("Main Camera").GetComponent<AudioListener> ().enabled = true;
	}
	public void OnRestartButtonClick(){
		GameConstants.onRestart = true;
		Time.timeScale = 1;
		GameManager.isPause = false;
		// onRestart is static, so it survives the scene load, and the new GameManager's Update
		// shows the restart interstitial.
		Application.LoadLevel ("GamePlay");
	}
	public void OnHomeButtonClick(){
		GameConstants.returnFromPause = true;
		Time.timeScale = 1;
		GameManager.isPause = false;
		Application.LoadLevel ("MainMenu");
	}
	/// <summary>
	/// Static so collision and timer scripts can end the run without holding a GameManager
	/// instance.
	/// </summary>
	public static void GameOverScenerio(string gamestatus){
		setPreferences (gamestatus);
		Debug.Log ("Game Status " + gamestatus);
		Application.LoadLevel ("GameOver");
	}
	static void setPreferences(string gamestatus){
		totalscore = PlayerPrefs.GetInt ("TotalScore");
		if (gamestatus == "LevelComplete") {
			// Each win adds 100 to the saved total, so it keeps earlier sessions' wins.
			totalscore = totalscore + 100;
			PlayerPrefs.SetInt ("TotalScore", totalscore);
			PlayerPrefs.SetInt ("CurrentScore", 100);
			PlayerPrefs.SetString ("GameOver", "LevelComplete");
		} else if (gamestatus == "GameOver") {
			PlayerPrefs.SetInt ("TotalScore", totalscore);
			PlayerPrefs.SetInt ("CurrentScore", 0);
			PlayerPrefs.SetString ("GameOver", "GameOver");
		} else if (gamestatus == "TimeUp") {
			PlayerPrefs.SetInt ("TotalScore", totalscore);
			PlayerPrefs.SetInt ("CurrentScore", 0);
			PlayerPrefs.SetString ("GameOver", "TimeUp");
		}
		PlayerPrefs.Save ();
	}

}
