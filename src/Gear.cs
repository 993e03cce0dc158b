/*
 * Keeps a static drive/reverse flag that GameManager reads when the race button is pressed.
 * OnEnable resets the flag to drive each time the object is enabled. clickEnd flips the flag and
 * the button sprite. Start caches the active vehicle's VehicleControl, so GameManager.Awake must
 * already have run.
 */
using UnityEngine;
using UnityEngine.UI;
public class Gear : MonoBehaviour {
	public Image buttonImage;
	public Sprite driveSprtie;
	public Sprite reverseSprite;
	public static bool forward = true;
	public VehicleControl vControl;
	void OnEnable(){
		forward = true;
	}
	// Use this for initialization
	void Start () {
	vControl = GameManager.currentlyVehiclActive.GetComponent<VehicleControl>();
	buttonImage.sprite = driveSprtie;
	if (forward) {
	
		buttonImage.sprite = driveSprtie;
	} else {
		buttonImage.sprite = reverseSprite;
	}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void clickStart(GameObject obj){
		
	}

	public void clickEnd(GameObject obj){
		if(forward){
			forward = false;
			buttonImage.sprite = reverseSprite;
		}else if(forward == false){
			forward = true;
			buttonImage.sprite = driveSprtie;
		}
	}
}
