/*
 * Builds the end-of-run screen from the prefs that GameManager.setPreferences writes. The GameOver
 * string chooses which sprites and buttons appear, and CurrentScore and TotalScore fill the two
 * score texts. On a win, the next level is unlocked when the level just played is the highest
 * unlocked one, and the rate-us dialog may appear. The Next and Restart buttons show the loading
 * sprite and reload GamePlay after a one-second wait, and Home loads the main menu at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour {
	//scenerios for win
	int currentLevel;
	int unlocklevelno;
	public GameObject levelComplete;
	public GameObject timeUpSprite;
	public GameObject gameOverSprite;
	public GameObject nextButton;
	public GameObject restartButton;
	public GameObject textLevelNumber;
	string levelStatus;
	//rateus
	static int firstRateUs = 0;
	static int alternativeRateUs = 0;
	public GameObject rateUsDialog;
	//score board
	public GameObject loadingSprite;
	public GameObject score;
	public GameObject totalscore;
	// Use this for initialization
	void Awake(){
	}
	void Start () {
		loadingSprite.SetActive (false);
		MoPubAds.hideBanner(false);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId,MoPubAds._locGameOver);
		MoPubAds.loadAd (MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
		MoPubAds.loadAd(MoPubAds._interstitialOnRestart , MoPubAds._locGamePlay);
		currentLevel = PlayerPrefs.GetInt ("Level");
		Debug.Log ("current " + currentLevel);
		unlocklevelno = PlayerPrefs.GetInt ("UnlockedLevel");
		levelStatus =  PlayerPrefs.GetString("GameOver");
		callGameOverMethod (levelStatus);
		// Level 10 is treated as the last level, so there is no Next button, and Restart takes its
		// place on screen.
		if (currentLevel == 10) {
			nextButton.SetActive(false);
			restartButton.transform.position = nextButton.transform.position; 
		}
		score.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("CurrentScore").ToString ();
		totalscore.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt ("TotalScore").ToString ();
		PlayerPrefs.Save ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnNextButtonClick(){
		loadingSprite.SetActive (true);
		Time.timeScale = 1;
		// callGameOverMethod has already unlocked the next level where this win earned it.
		PlayerPrefs.SetInt("Level", currentLevel+1);
		Debug.Log (PlayerPrefs.GetInt ("Level"));
		StartCoroutine (GotoGamePlay ());
	}
	IEnumerator GotoGamePlay(){
		// WaitForSeconds runs on scaled time, which is why timeScale is set to 1 before the
		// coroutine starts.
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel ("GamePlay");
	}
	public void OnHomeButtonClick(){
		Application.LoadLevel ("MainMenu");
	}
	public void OnRestartButtonClick(){
		loadingSprite.SetActive (true);
		Time.timeScale = 1;
		StartCoroutine (GotoGamePlay1 ());
	}
	IEnumerator GotoGamePlay1(){
		yield return new WaitForSeconds (1.0f);
		Application.LoadLevel ("GamePlay");
	}
	public void OnFeedBackButtonClick(){
		Debug.Log ("feeedback ");
		rateUsDialog.SetActive(false);
	}
	public void OnRateUsButtonClick(){
		PlayerPrefs.SetInt ("RateUs", 1);
		AGameUtils.rateUsLink();
		Debug.Log ("ra");
		rateUsDialog.SetActive (false);
	}
	public void OnDismissButtonClick(){
		rateUsDialog.SetActive (false);
	}
	void callGameOverMethod(string levelStatus){
		if (levelStatus == "LevelComplete") {
			if(textLevelNumber){
				textLevelNumber.GetComponent<Text> ().text = currentLevel.ToString ();
			}
			// Replaying a lower level than the highest unlocked one unlocks nothing.
			if(currentLevel == unlocklevelno){
				PlayerPrefs.SetInt("UnlockedLevel" , unlocklevelno+1);
			}
			//rateus
			Debug.Log(PlayerPrefs.GetInt("RateUs"));
			// While RateUs is 0, each win advances both counters. Over wins 1 to 5,
			// alternativeRateUs goes 1, 0, 1, 0, 1, so the dialog shows on wins 3, 5, 7 and so on.
			// Pressing Rate Us sets RateUs to 1 and stops this.
			if(PlayerPrefs.GetInt ("RateUs") == 0){
				firstRateUs = firstRateUs + 1;
				alternativeRateUs = alternativeRateUs + 1;
				if(alternativeRateUs == 2){
					alternativeRateUs = 0;
				}
				if(firstRateUs == 3 || (firstRateUs > 3 && alternativeRateUs == 1)){
					Debug.Log("Inside");
					rateUsDialog.SetActive(true);
				}
				
			}
			Debug.Log ("First rate Us " + firstRateUs + " Alternate " + alternativeRateUs);
			gameOverSprite.SetActive(false);
			timeUpSprite.SetActive (false);
			
		} 
		// A loss moves Restart into Next's place. A time-up hides Next but leaves Restart where it
		// is.
		if (levelStatus == "GameOver") {
			levelComplete.SetActive (false);
			gameOverSprite.SetActive (true);
			nextButton.SetActive (false);
			restartButton.transform.position = nextButton.transform.position; 
		}
		if (levelStatus == "TimeUp") {
			levelComplete.SetActive (false);
			gameOverSprite.SetActive (false);
			timeUpSprite.SetActive (true);
			nextButton.SetActive (false);
		}
	}
}
