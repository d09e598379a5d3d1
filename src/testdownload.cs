using UnityEngine;

/// <summary>
/// Placeholder download test; Start and Update are empty.
/// </summary>
public class testdownload : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
