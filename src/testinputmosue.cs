using UnityEngine;

/// <summary>
/// Logs the mouse position when the left button goes down and when it comes up.
/// </summary>
public class testinputmosue : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Button 0 is the left mouse button.
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("before   "+Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("after   " + Input.mousePosition);
        }
	}
}
