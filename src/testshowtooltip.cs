using UnityEngine;

/// <summary>
/// Debug button that shows the NGUI tooltip with fixed text.
/// </summary>
public class testshowtooltip : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"showtooltip"))
        {
            UITooltip.Show("sdfsfsdfsdfsdf");
        }
    }
}
