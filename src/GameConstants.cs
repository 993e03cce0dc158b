using UnityEngine;

public class GameConstants : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static bool onRestart;
	public static bool returnFromPause = false;
	/// <summary>
	/// Clears static flags, which otherwise survive scene loads.
	/// </summary>
	public static void Reset(){
		returnFromPause = false;
		onRestart = false;
		CameraShake.isCameraShakeEnd = false;
	}
}
