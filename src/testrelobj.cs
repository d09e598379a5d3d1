using UnityEngine;

/// <summary>
/// Keeps this object at a fixed x/y offset from the target in local space, keeping its own z.
/// </summary>
public class testrelobj : MonoBehaviour {
    public GameObject target;
    public Vector2 offset;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Local positions are only comparable when both objects share the same parent space.
        transform.localPosition = new Vector3(target.transform.localPosition.x + offset.x ,
                                           target.transform.localPosition.y + offset.y,
                                           transform.localPosition.z);
	}
}
