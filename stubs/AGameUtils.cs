// Replaces the maker's utility class, which isn't here. initAnalytics is a stand-in for the analytics service
// and only logs; the links open through Application.OpenURL at placeholder addresses.
using UnityEngine;

public static class AGameUtils {
	public static void initAnalytics () { Debug.Log ("Analytics started"); }
	public static void rateUsLink () { Application.OpenURL ("https://store.example.com/apps/truck-game"); }
	public static void moreAppsLink () { Application.OpenURL ("https://store.example.com/developer/more-apps"); }
	public static void SendFeedbackMail () { Application.OpenURL ("mailto:feedback@example.com"); }
}
