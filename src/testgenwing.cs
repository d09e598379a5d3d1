using UnityEngine;

/// <summary>
/// Test button that instantiates the wing prefab at its stored position with no parent.
/// </summary>
public class testgenwing : MonoBehaviour {

    public GameObject wing;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "shengchengwing"))
        {
            Object.Instantiate(wing);
        }
    }
}
