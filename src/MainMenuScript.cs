/*
 * Drives the main menu scene: Awake starts analytics and preloads three MoPub interstitials so
 * that Start can show one right away. Start picks the pause-return ad or the start ad from the
 * shared GameConstants.returnFromPause flag. The Escape key opens an exit dialog whose Yes and No
 * handlers quit the app or close the dialog.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

    
    public GameObject exitDialog;

    void Awake() {
        AGameUtils.initAnalytics();
        
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        MoPubAds.loadAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
        MoPubAds.loadAd(MoPubAds._interstitialfromPauseReturntohome, MoPubAds._locMainMenuScene);
    }

    void Start() {
        
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        // The flag is cleared right after use, so a later plain visit to the menu shows the start
        // ad again; Reset runs on both paths.
        if (GameConstants.returnFromPause)
        {
            MoPubAds.showAd(MoPubAds._interstitialfromPauseReturntohome, MoPubAds._locMainMenuScene);
            GameConstants.returnFromPause= false;
        }
        else
        {
            MoPubAds.showAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        }

        GameConstants.Reset();
        exitDialog.SetActive(false);
    }

    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MoPubAds.showAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
            exitDialog.SetActive(true);
        }
    }

    public void OnPlayClick() {
       
        // Loads whatever scene follows this one in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void OnMoreAppsButtonClick() {
        AGameUtils.moreAppsLink();

        Debug.Log(" MoreApps button Clicked");
    }

    public void OnYesButton() {
        // Sets time back to normal speed before quitting.
        Time.timeScale = 1;
        Debug.Log("Application Quit");
        
        exitDialog.SetActive(false);
        Application.Quit();
    }
    public void OnNoButton() {
        exitDialog.SetActive(false);
    }
    public void OnFeedBackButtonClick() {
        Debug.Log("fe");
        AGameUtils.SendFeedbackMail();
    }
}
