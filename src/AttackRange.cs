using UnityEngine;

/// <summary>
/// Start and Update are empty; this has no behaviour yet.
/// </summary>
public class AttackRange : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
