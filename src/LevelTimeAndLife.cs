/*
 * Counts down the level time on screen and holds a static life count that other scripts lower
 * through ConsumeLife. When either value reaches zero, the run ends through GameManager one second
 * later. Start reads the saved Level to set the time and the lives, and it must run before
 * ConsumeLife is called, because it assigns the static life text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTimeAndLife : MonoBehaviour {
	public GameObject timebar;
	public GameObject lifebar;
	float levelTime;
	Text textTime;
	static Text textLife;
	/// <summary>
	/// Static, so the count persists across scene loads until setLevelValues assigns it again.
	/// </summary>
	static int lifes = 0;
	int levelNumber;


	float hours, minutes, seconds, milliseconds;

	public static AudioSource audioSource;
	// Use this for initialization
	void Start () {
		textTime = timebar.GetComponentInChildren<Text> ();
		textLife = lifebar.GetComponentInChildren<Text> ();
		setLevelValues ();
	}
	
	// Update is called once per frame
	void Update () {
		milliseconds = Time.time;
		levelTime = levelTime - Time.deltaTime;
		calculateTimeValeus ();
		string timeText = string.Empty;
		// For example, with 125 seconds left, minutes is about 2.08 and hours about 0.03, so the
		// text is "2:5".
		if(hours>1)
			timeText += (int)hours+":";
		if(minutes>1)
			timeText += (int)minutes+":";
		timeText += (int)seconds;
	
		textTime.text = timeText;
		// The run ends as GameOver when the lives reach zero and as TimeUp when the timer does.
		if (lifes <= 0 || levelTime <=0) {
			Invoke ("callGameOver", 1.0f);
			timebar.transform.parent.gameObject.SetActive(false);
		} 
	}
	void callGameOver(){
		// Lives are checked first, so when both the lives and the time reach zero, the result is
		// GameOver.
		GameManager.GameOverScenerio (lifes <= 0 ? "GameOver" : "TimeUp");
	}
	public static void ConsumeLife(){
		lifes--;
		textLife.text = lifes.ToString ();
	}
	void calculateTimeValeus(){
		minutes = levelTime / 60f;
		hours = minutes / 60f;
		seconds = levelTime % 60f;
	}
	void setLevelValues(){
		levelNumber = PlayerPrefs.GetInt ("Level");
		switch (levelNumber) {
		// Levels outside 0 to 10 fall to the default case, which leaves levelTime at 0 and lifes
		// at its last static value.
		case 0:
			levelTime = 10;
			lifes = 5;
			break;
		case 1:
			levelTime = 600;
			lifes = 5;
			break;
		case 2:
			levelTime = 600;
			lifes = 5;
			break;
		case 3:
			levelTime = 600;
			lifes = 5;
			break;
		case 4:
			levelTime = 600;
			lifes = 4;
			break;
		case 5:
			levelTime = 600;
			lifes = 5;
			break;
		case 6:
			levelTime = 600;
			lifes = 4;
			break;
		case 7:
			levelTime = 600;
			lifes = 5;
			break;
		case 8:
			levelTime =600;
			lifes = 4;
			break;
		case 9:
			levelTime =600;
			lifes = 4;
			break;
		case 10:
			levelTime =600;
			lifes = 3;
			break;
		default:
			break;
		}
		textTime.text = levelTime.ToString ();
	}
}
