/*
 * Runs level selection. Number buttons call OnNumberClick, which shows that level's preview image.
 * Select starts the chosen level only if its number does not exceed UnlockedLevel, saving it as
 * Level after a one-second delay and then loading GamePlay; otherwise it opens the locked dialog.
 * On the first run, UnlockedLevel is set to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {
	public int currentLevel;
	public GameObject[] unlockedSprite;
	public GameObject lockedDialog;
	public int levelUnlockedNumber = 1;
	public GameObject[] levelImages;
	public GameObject LevelImageMain;
	int numberClicked;
	
	public Text textObjective;
	public GameObject loadingSprite;
	
	void Awake(){

		MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId, MoPubAds._locSelectionScene);
		MoPubAds.loadAd (MoPubAds._interstitialOnRestart , MoPubAds._locGamePlay);
	}
	// Use this for initialization
	void Start () {
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId,MoPubAds._locSelectionScene);
		numberClicked = 1;
		// GetInt returns 0 for a missing key, so a fresh install gets level 1 unlocked.
		if(PlayerPrefs.GetInt ("UnlockedLevel") == 0){
			PlayerPrefs.SetInt("UnlockedLevel",1);
		}
		levelUnlockedNumber = PlayerPrefs.GetInt ("UnlockedLevel");
		checkLevelUnlocked ();
		levelImages = new GameObject[LevelImageMain.transform.childCount];
		for (int i = 0; i < levelImages.Length; i++) {
			levelImages [i] = LevelImageMain.transform.GetChild (i).gameObject;
		}
		levelImages [0].SetActive (true);
		lockedDialog.SetActive (false);
		loadingSprite.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void OnNumberClick (int clicknumber) {
		numberClicked = clicknumber;
		for (int i = 0; i < levelImages.Length; i++) {
			levelImages[i] = LevelImageMain.transform.GetChild(i).gameObject;
			levelImages[i].SetActive(false);
		}
		// clicknumber is 1-based: 1 shows child 0. It must not exceed the number of preview
		// children.
		levelImages [numberClicked-1].SetActive (true);
	}
	public void OnSelectButtonClicked(){
		if (numberClicked > levelUnlockedNumber) {
			lockedDialog.SetActive (true);
		} else {
			loadingSprite.SetActive (true);
			Time.timeScale =1;
			StartCoroutine(GotoGamePlay());
			
		}
	}
	IEnumerator GotoGamePlay(){
		yield return new WaitForSeconds(1.0f);
		// Level is written just before the load so that GameManager.Awake in GamePlay reads this
		// choice.
		PlayerPrefs.SetInt("Level", numberClicked);
		Application.LoadLevel("GamePlay");
	}
	public void OnBackButtonClicked(){
		// Loads the previous scene by build index, so this relies on the scene order in the build
		// settings.
		Application.LoadLevel(Application.loadedLevel-1);
	}
	void checkLevelUnlocked(){
		// Hides one lock sprite per unlocked level. With 3 unlocked, sprites 0 to 2 are hidden,
		// and the array length caps the loop.
		for (int i = 0; i < levelUnlockedNumber && i < unlockedSprite.Length; i++) {
			unlockedSprite[i].SetActive(false);
		}
	}
	public void OnOkButtonClicked(){
		lockedDialog.SetActive (false);
	}
}
