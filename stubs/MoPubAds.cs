// Stand-in for the MoPub ad service's plug-in, which is not rebuilt: each call only logs what it was asked.
using UnityEngine;

/// <summary>
/// Only TopLeft here; the MoPub plug-in's enum also has centred and bottom positions.
/// </summary>
public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnStartId = "interstitial-on-start";
	public const string _interstitialOnExit = "interstitial-on-exit";
	public const string _interstitialfromPauseReturntohome = "interstitial-pause-to-home";
	public const string _interstitialOnRestart = "interstitial-on-restart";
	public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
	public const string _interstitialOnSelectionId = "interstitial-on-selection";
	public const string _locMainMenuScene = "MainMenu";
	public const string _locGameExit = "GameExit";
	public const string _locSelectionScene = "Selection";
	public const string _locGamePlay = "GamePlay";
	public const string _locGameOver = "GameOver";

	public static void loadAd (string adUnitId, string location) { Debug.Log ("Ad load " + adUnitId + " at " + location); }
	public static void showAd (string adUnitId, string location) { Debug.Log ("Ad show " + adUnitId + " at " + location); }
	public static void hideBanner (bool hide) { Debug.Log ("Banner hidden " + hide); }
	public static void initBanner (string adUnitId, MoPubAdPosition position) { Debug.Log ("Banner " + adUnitId + " at " + position); }
}
