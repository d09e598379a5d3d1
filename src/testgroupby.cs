using UnityEngine;

/// <summary>
/// Empty test component with no behaviour.
/// </summary>
public class testgroupby : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
    }
}
