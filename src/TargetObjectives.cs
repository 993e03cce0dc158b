/*
 * Counts the objectives completed in the current level and ends the level once enough are done.
 * Start reads the level number from PlayerPrefs and activates the matching child group. Other
 * scripts call updateCount, and Update compares the count against levelTargetCount to schedule the
 * level-complete call.
 */
using UnityEngine;

public class TargetObjectives : MonoBehaviour {
    /// <summary>
    /// Entry n-1 holds the count needed for level n, so level 3 needs 3.
    /// </summary>
    public int[] levelTargetCount = { 1, 2, 3,4,5,6,7,8,9,10,11,12,13,14,15 };
    public int count ;
    private int currentLevel;
    private GameObject[] children;
    private int childrenCount;
    public bool isTargetAchieved;
    public GameObject objectiveStrip;

    // Use this for initialization
    void Awake() {
        count = 0;
        isTargetAchieved = false;
    }
    void Start () 
    {
        currentLevel = PlayerPrefs.GetInt("Level");
        Debug.Log("Current Level " + currentLevel); 
        // Level numbers are 1-based, so level 1 maps to child 0; a level out of range activates
        // nothing and leaves children unset.
        if (currentLevel>0 && currentLevel<=transform.childCount)
        {// Active childs of required currentlevel object
            GameObject levelObjectives = transform.GetChild(currentLevel-1).gameObject;
            levelObjectives.SetActive(true);// Make visible  
            childrenCount =levelObjectives.transform.childCount;
            children = new GameObject[childrenCount];
            for (int i = 0; i < childrenCount ; i++)// Store them in array for future use 
            {
                children[i] = levelObjectives.transform.GetChild(i).gameObject;
            }
        }

	}
	
	 void Update () {
	    if(!isTargetAchieved && levelTargetCount[currentLevel-1] <= count )
        {
            // Set before Invoke, so the delayed game-over call is scheduled only once.
            isTargetAchieved = true;
            Debug.Log("Target Achieved");
            Invoke("callGameOver" ,1) ;
        }	
	}
    void callGameOver()
    {
        GameManager.GameOverScenerio("LevelComplete");
    }
    
     public void updateCount()
     {  
         Debug.Log("count "+count);
             count++;
     }


     public Transform getNextObjective()
     {
         // Returns the first still-active objective in child order, or null once all are inactive.
         for (int i = 0; i < childrenCount; i++)
         {
             if(children[i].activeSelf)
             {
                 return children[i].transform;
             }
         }
         return null;
     }
}
