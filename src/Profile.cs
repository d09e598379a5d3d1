/*
 * Every 50th frame (when Time.frameCount is a multiple of 50), unloads unreferenced assets and
 * forces a garbage collection.
 */
using UnityEngine;
using System;


public class Profile : MonoBehaviour {
  


    // Use this for initialization
    void Start () {
      
    }
	
	// Update is called once per frame
	void Update () {


        if (Time.frameCount % 50 == 0)
        {

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        

       
    }

   
}
