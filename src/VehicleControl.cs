using UnityEngine;

public class VehicleControl : MonoBehaviour {
	public float power = 5.0f;
	// Share of the speed kept each fixed step while the brake is held.
	public float brakeKeep = 0.9f;
	Rigidbody rb;

	void Start () {
		rb = GetComponent<Rigidbody> ();
	}

	// GameManager's Race and Brake buttons set the controls; Gear's reverse makes the acceleration -1.
	void FixedUpdate () {
		Vector3 push = transform.TransformDirection (Vector3.forward) * (GameManager.vehicleAcceleration * power);
		rb.AddForce (push.x, push.y, push.z, ForceMode.Force);
		if (GameManager.vehicleBrake) {
			rb.velocity = rb.velocity * brakeKeep;
		}
	}
}
