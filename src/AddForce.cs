/*
 * Pushes its rigidbody every physics step with a force scaled by its own world position and a
 * random thrust, and reacts to what it strikes. Touching a Road or Environment object turns on
 * emission for every Mud-tagged particle system, and the isroadcollide flag keeps this to once
 * until it is cleared. Leaving an Environment object turns the mud off again and clears the flag.
 * Hitting a car-tagged object ends the run through GameManager.GameOverScenerio, and hitting
 * traffic swaps its first child's texture according to the object's name.
 */
using UnityEngine;

public class AddForce : MonoBehaviour {
	public Rigidbody rb;
	float thrust = 50.0f;
	public GameObject[] mud;
	float speed;
	bool isroadcollide = false;

	void Start () {
		rb = GetComponent<Rigidbody>();
		// The int overload of Random.Range excludes its upper bound, so thrust is a whole number
		// from 40 to 49.
		thrust = Random.Range (40, 50);
		Debug.Log ("Thurst" + thrust);
	}

	void Update () {
	}
	void FixedUpdate(){
		// The force grows with distance from the world origin: at x = 2 and y = 10 with thrust 45,
		// the force is (90, -45, z), because the y part is (10 * -45) / 10.
		rb.AddForce (transform.position.x * thrust, (transform.position.y * -thrust)/10, transform.position.z, ForceMode.Force);
	}
	void OnCollisionEnter(Collision collision){
		Debug.Log (collision.gameObject.tag);
		if (collision.gameObject.tag == "Road" && isroadcollide == false) {
			Debug.Log (collision.gameObject.tag);
			// A kinematic body ignores AddForce and gravity, so the FixedUpdate push stops moving
			// the object once it lands on the road.
			transform.rigidbody.isKinematic = true;
			mud = GameObject.FindGameObjectsWithTag ("Mud");
			for (int i = 0; i < mud.Length; i++) {
				mud [i].GetComponent<ParticleSystem> ().enableEmission = true;
			}
			isroadcollide = true;
		}
		if (collision.gameObject.tag == "Environment" && isroadcollide == false) {
			mud = GameObject.FindGameObjectsWithTag ("Mud");
			for (int i = 0; i < mud.Length; i++) {
				mud [i].GetComponent<ParticleSystem> ().enableEmission = true;
			}
			isroadcollide = true;
		}
		// This check does not look at isroadcollide, so a car hit ends the run even after a
		// landing.
		if (collision.gameObject.tag == "car") {
			Debug.Log ("Stone collide with car....crash..gameover");
			GameManager.GameOverScenerio ("GameOver");
		}
		if (collision.gameObject.tag == "traffic") {
			if(collision.gameObject.name == "Car"){
				// The name must match exactly, so a renamed or cloned traffic object keeps its
				// texture. Resources.Load resolves the path inside a Resources folder.
				collision.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("3D/ChangeTextures/car") as Texture2D;
			}else if(collision.gameObject.name == "CopCar"){
				collision.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("3D/ChangeTextures/copcar") as Texture2D;
			}else if(collision.gameObject.name == "Saloon"){
				collision.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("3D/ChangeTextures/saloon") as Texture2D;
			}else if(collision.gameObject.name == "SUV"){
				collision.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("3D/ChangeTextures/suv") as Texture2D;
			}
		}
	}
	void OnCollisionExit(Collision collision){
		// Only an Environment exit clears the flag. After a Road landing, the object is kinematic
		// and the flag stays set.
		if (collision.gameObject.tag == "Environment" && isroadcollide == true) {
			mud = GameObject.FindGameObjectsWithTag ("Mud");
			for (int i = 0; i < mud.Length; i++) {
				mud [i].GetComponent<ParticleSystem> ().enableEmission = false;
			}
			isroadcollide = false;
		}	
	}
}
