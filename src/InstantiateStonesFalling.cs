using UnityEngine;

public class InstantiateStonesFalling : MonoBehaviour {
	public GameObject prefab;
	public GameObject cube;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider collider){
		Debug.Log (" Trigger With " + collider.gameObject.tag);
		if (collider.gameObject.tag == "car") {
			// Every car entry spawns another stone at child 0's pose, with no limit.
			Instantiate(prefab, transform.GetChild(0).position,transform.GetChild(0).rotation);
		
		}
	}
}
