using UnityEngine;

/// <summary>
/// Debug button that reloads the hall scene by name.
/// </summary>
public class testreloadlevel : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {

    }
    void OnGUI()
    {
        if(GUI.Button(new Rect(0, 0, 100, 100),"tolevel"))
        {
            // The scene name comes from Flag and must be in the build settings.
            Application.LoadLevel(Flag.HallSceneName);
        }
    }
}
