using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{

    public Transform target;
    public GameObject tempObj;
    public float distance = 6f;
    public float height = 2.5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {

    }

    void LateUpdate()
    {
        if (GameObject.FindGameObjectWithTag("car"))
        {
            tempObj = GameObject.FindGameObjectWithTag("car");
            target = tempObj.transform;
            
        }

        if (!target) return;
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + (height) ;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y + 0.05f; 
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target

        transform.LookAt(target);

    }
}
