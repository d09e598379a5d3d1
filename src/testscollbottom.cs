using UnityEngine;

/// <summary>
/// Debug button that scrolls the NGUI scroll bar to its end.
/// </summary>
public class testscollbottom : MonoBehaviour {
    public UIScrollBar testscrollbar;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100),"滚动到底"))
        {
            // A value of 1 is the far end of the bar's 0 to 1 range.
            testscrollbar.value = 1;
        }
    }
}
