using UnityEngine;

/// <summary>
/// Looks up a head anchor by a fixed bone path.
/// </summary>
public class testgetheadpos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}




    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100), "getheadpos"))
        {
            // Find returns null if any segment of the hierarchy path differs.
            Transform heacpos = transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/headpos");
        }
    }
}
