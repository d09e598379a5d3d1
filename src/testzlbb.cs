using UnityEngine;

/// <summary>
/// Debug button that lays out the bag grid again.
/// </summary>
public class testzlbb : MonoBehaviour {
    public UIGrid grid;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if(GUI.Button(new Rect(0, 0, 100, 100), "整理背包"))
        {
            // Reposition puts the children back in grid order, closing gaps left by removed items.
            grid.Reposition();
        }
    }
}
