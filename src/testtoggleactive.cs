using UnityEngine;

/// <summary>
/// Debug button that logs the toggle's current value.
/// </summary>
public class testtoggleactive : MonoBehaviour {
    public UIToggle toggle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"changeToggle"))
        {
            Debug.Log(toggle.value);
        }
    }
}
