using UnityEngine;

/// <summary>
/// Test buttons for logging an error and raising an exception.
/// </summary>
public class testlogerror : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100), "logerror"))
        {
            Debug.LogError("wererer");
            
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "ArrayIndexout"))
        {
            int[] tmp = new int[3];
            // Index 5 is beyond length 3, so this throws IndexOutOfRangeException.
            tmp[5] = 8;
        }
    }
}
