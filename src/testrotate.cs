using UnityEngine;

/// <summary>
/// Spins the object around its local y axis at 30 degrees per second.
/// </summary>
public class testrotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x ,transform.localEulerAngles.y  + Time.deltaTime * 30 ,transform.localEulerAngles.z );

    }
}
