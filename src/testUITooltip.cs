using UnityEngine;

/// <summary>
/// Shows a fixed long tooltip text on a button press to check wrapping and layout.
/// </summary>
public class testUITooltip : MonoBehaviour
{


    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "showtip"))
        {
            // The string is long on purpose, so the tooltip has to size itself to a lot of text.
            MyUIToolTip.Show("是多个是地方鬼地方鬼地方高度好多个好贵活得更好");
        }
    }
}
