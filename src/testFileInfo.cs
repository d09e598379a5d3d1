using UnityEngine;

/// <summary>
/// Empty component, and neither Unity callback does anything.
/// </summary>
public class testFileInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
