/*
 * Moves a NavMeshAgent around a looped route made of the children of Path, taken in hierarchy
 * order. Start caches the waypoints and heads for the first one. Update moves on to the next
 * waypoint whenever the agent is within 2 units. Contact with objects tagged "car" stops the agent
 * and its child animations until the contact ends.
 */
using UnityEngine;

public class NavMeshTargetWaypoints : MonoBehaviour
{
    public GameObject Path;
    private GameObject[] pathpoint;
    private int pathchild;
    public GameObject currenttarget;
    NavMeshAgent agent;
    private int pathnumbertraverse;
    Animation[] wheelsanimation;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    
        pathchild = Path.transform.childCount;
        pathpoint = new GameObject[pathchild];
        for (int i = 0; i < pathchild; i++)
        {
            pathpoint[i] = Path.transform.GetChild(i).gameObject;
    
        }
        // pathnumbertraverse starts at its default of 0, so the first child is the first target.
        currenttarget = pathpoint[pathnumbertraverse];
       
        agent.SetDestination(currenttarget.transform.position);
    }

    void Update()
    {
       
        if (agent.remainingDistance < 2)
        {
            // The counter is incremented before the modulo and never wraps itself; with 4
            // waypoints it goes from 3 to 4, and 4 % 4 picks waypoint 0 again.
            currenttarget = pathpoint[++pathnumbertraverse % pathchild];
            agent.SetDestination(currenttarget.transform.position);
        }
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "car")
        {
            Debug.Log(" inside " + collision.gameObject.tag);
            agent.Stop();
            // GetComponentsInChildren also returns an Animation on this object itself, so that one
            // is toggled too.
            wheelsanimation = transform.gameObject.GetComponentsInChildren<Animation>();
            foreach (Animation wheel in wheelsanimation)
            {
                wheel.transform.GetComponent<Animation>().enabled = false;
            }
                
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "car")
        {
            Debug.Log(" inside " + collision.gameObject.tag);
            agent.Resume();
            wheelsanimation = transform.gameObject.GetComponentsInChildren<Animation>();
            foreach (Animation wheel in wheelsanimation)
            {
                wheel.transform.GetComponent<Animation>().enabled = true;
            }

        }
    }
}
