using UnityEngine;

/// <summary>
/// Test harness that holds a ScratchCard reference and draws a reset button in the top-left 100x100
/// area.
/// </summary>
public class testShowScratchCard : MonoBehaviour {

    public ScratchCard scratchCard;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnGUI()
    {
        // The click branch is empty, so pressing the button changes nothing yet.
        if (GUI.Button(new Rect(0, 0, 100, 100), "重置刮刮卡"))
        { 
        }
    }
}
