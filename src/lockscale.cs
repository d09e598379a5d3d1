using UnityEngine;

/// <summary>
/// Forces local scale back to one every frame, overriding other scaling.
/// </summary>
public class lockscale : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.localScale =Vector3.one;
	}
}
