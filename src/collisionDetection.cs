/*
 * Handles the player's vehicle hitting or leaving things. Collisions with traffic or stones end
 * the game, and leaving a starting point or finish line trigger adds one to the level's objective
 * count.
 */
using UnityEngine;

public class collisionDetection : MonoBehaviour {
    public TargetObjectives tObjectives;
    public static bool goforObjectivedialog = false;
	// Use this for initialization
    void Start()
    {
        // Requires a scene object named "LevelManager" that carries TargetObjectives.
        tObjectives = GameObject.Find("LevelManager").GetComponent<TargetObjectives>();
    }

	void Update () {
        

	}
    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Collision With "+GetComponent<Collider>().gameObject.tag);
        if (collision.gameObject.tag == "traffic")
        {
            
            GameManager.GameOverScenerio("GameOver");
        }
        if (collision.gameObject.tag == "Stones")
        {
            Debug.Log("Stone collide with car....crash..gameover");
            GameManager.GameOverScenerio("GameOver");
            
        }
       
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "StartingPoint")
        {
            tObjectives.updateCount();
            // Turning off the trigger's collider keeps the same point from being counted again.
            collider.GetComponent<BoxCollider>().enabled = false;
            // This static flag is set for other code to read; nothing here clears it.
            goforObjectivedialog = true;
        }
        if (collider.gameObject.tag == "FinishLine")
        {
            Debug.Log("LevelComplete");
            tObjectives.updateCount();
            collider.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
