using UnityEngine;

public class RayCastVehicle : MonoBehaviour {
    RaycastHit hit;
    void Start() {
    }

    void Update() {
        Vector3 position = transform.TransformDirection(Vector3.forward);
        Vector3 FixDir = new Vector3(
                            position.x - 0.3f,
                            position.y + 0.1f,
                            position.z + 0.2f);
        Debug.DrawRay(transform.position, position * 10, Color.green);
        Debug.DrawRay(transform.position, FixDir * 10, Color.red);

        if (Physics.Raycast(transform.position, position, out hit, 8) || Physics.Raycast(transform.position, FixDir, out hit, 8))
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
