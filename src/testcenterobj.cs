using UnityEngine;

public class testcenterobj : MonoBehaviour {

    public UICenterOnChild uiCenterOnChild; 

    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    { 
        if (GUI.Button(new Rect(0, 0, 100, 100), "centerobj"))
        {
            // centeredObject is null until the centering has run at least once, and then .name
            // throws.
            Debug.Log("uiCenterOnChild.centeredObject   " + uiCenterOnChild.centeredObject.name);
        }
    }
}
