// Replaces the waypoint mover (hoMove), outside code that isn't here: it moves its object along the children
// of pathContainer at speed, facing where it goes, and loops; Pause stops it and Resume lets it go on.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public GameObject pathContainer;
	public float speed = 10;
	int currentPoint;
	bool paused;

	void Update () {
		if (paused) return;
		Transform point = pathContainer.transform.GetChild (currentPoint);
		transform.LookAt (point);
		transform.position = Vector3.MoveTowards (transform.position, point.position, speed * Time.deltaTime);
		if ((point.position - transform.position).magnitude < 0.01f) {
			currentPoint = (currentPoint + 1) % pathContainer.transform.childCount;
		}
	}
	public void Pause () { paused = true; }
	public void Resume () { paused = false; }
}
