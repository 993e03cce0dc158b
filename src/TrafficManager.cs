/*
 * Releases traffic vehicles on timers and spins their tires. Start launches one coroutine for each
 * vehicle with a nonzero start time. After the delay, that child of traffic is activated, its
 * hoMove is enabled, and its tires go into a list that Update rotates every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrafficManager : MonoBehaviour {

    public Transform traffic;
    public float[] startingTime;
    public GameObject[] tiresArray;
    public ArrayList tiresArrayList = new ArrayList();
    void Start()
    {
        
        for (int i = 0; i < startingTime.Length; i++)
        {
            // A time of zero means this script never starts that vehicle.
            if (startingTime[i] != 0)
            {

                StartCoroutine(StartVehicle(i, startingTime[i]));
               
            }  
        }
    }

    void Update()
    {
        RotateTires();
    }
    IEnumerator StartVehicle(int vehicleID,float time)
    {

        yield return new WaitForSeconds(time);
        traffic.GetChild(vehicleID).gameObject.SetActive(true);
        traffic.GetChild(vehicleID).GetComponent<hoMove>().enabled = true;
        GetTires(vehicleID);
    }

    void GetTires(int ID)
    {
        tiresArray = GameObject.FindGameObjectsWithTag("Tire");
        // The offset cancels out: for ID 2, i runs from 8 to Length+7 and the index i-8 runs from
        // 0 to Length-1, so every object still tagged "Tire" is collected; untagging keeps it from
        // being collected again.
        for (int i = (ID*4); i < tiresArray.Length+(ID*4); i++)
        {
            tiresArrayList.Add(tiresArray[i -(ID*4)]);
            tiresArray[i - (ID * 4)].tag = "Untagged";
          
           
        }
    }

    void RotateTires()
    {
        for (int i=0;i<tiresArrayList.Count;i++)
        {
            ((GameObject)tiresArrayList[i]).transform.Rotate(360 * Time.deltaTime, 0, 0);
        }
    }
}
