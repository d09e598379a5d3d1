using UnityEngine;

/// <summary>
/// Placeholder component; Start and Update are empty, so attaching it has no effect.
/// </summary>
public class testSeralize : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
