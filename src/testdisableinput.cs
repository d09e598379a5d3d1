using UnityEngine;

public class testdisableinput : MonoBehaviour {

    public UIInput _input;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "禁用input"))
        {
            // Toggles the component; the UIInput stays visible when disabled.
            _input.enabled = !_input.enabled;
        }
    }
}
