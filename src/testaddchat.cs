using UnityEngine;

/// <summary>
/// Placeholder chat test component; Start and Update are empty.
/// </summary>
public class testaddchat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
