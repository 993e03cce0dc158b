using UnityEngine;

public class moveToTarget : MonoBehaviour {
    NavMeshAgent navmeshAgent;
    public Transform target;
	// Use this for initialization
	void Start () {
        navmeshAgent = GetComponent<NavMeshAgent>();
        navmeshAgent.SetDestination(target.position);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
