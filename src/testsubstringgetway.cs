/*
 * Picks a way from lsways. An empty list gives null and a single entry is returned as is.
 * Otherwise the index comes from the last character of moveId.
 */
using UnityEngine;
using System.Collections.Generic;

public class testsubstringgetway : MonoBehaviour {
    public string moveId = "werdf1";
    public List<string> lsways = new List<string>();
	// Use this for initialization
	void Start () {
	
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"test"))
        {
            test();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private string test()
    {
        if (lsways.Count == 0)
        {
            return null;
        }
        if (lsways.Count == 1)
        {
            return lsways[0];
        }
        if (lsways.Count > 1)
        {
            // The last character of moveId must be a digit or int.Parse throws. With the default
            // werdf1 and three ways, 1 % 3 = 1 selects lsways[1].
            int randomNum = int.Parse(moveId.Substring(moveId.Length - 1, 1));
            randomNum %= lsways.Count;
            Debug.Log("way randomNum--->" + randomNum);
            return lsways[randomNum];
        }
        return null;
    }
}
