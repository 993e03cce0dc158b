/*
 * Casts two 8-unit rays each frame, one straight ahead and one skewed off it. It pauses the
 * parent's hoMove when either ray hits a car or traffic object and resumes it otherwise.
 */
using UnityEngine;

public class RayCastVehicle : MonoBehaviour {
    RaycastHit hit;
    void Start() {
    }

    void Update() {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 FixDir = new Vector3(
                            forward.x - 0.3f,
                            forward.y + 0.1f,
                            forward.z + 0.2f);
        Debug.DrawRay(transform.position, forward * 10, Color.green);
        Debug.DrawRay(transform.position, FixDir * 10, Color.red);

        // Because of the short-circuit, the skewed ray is only cast when the forward ray hits
        // nothing, so hit always comes from the first ray that struck something.
        if (Physics.Raycast(transform.position, forward, out hit, 8) || Physics.Raycast(transform.position, FixDir, out hit, 8))
        {
            if (hit.collider.tag == "car" || hit.collider.tag == "traffic")
            {
                transform.parent.GetComponent<hoMove>().Pause();
            }
            else
            {
                transform.parent.GetComponent<hoMove>().Resume();
            }
        }
        else
        {
            transform.parent.GetComponent<hoMove>().Resume();
        }
    }
}
