using UnityEngine;

public class testcardrotation : MonoBehaviour {

    public TweenRotation tweenRotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "testcardrotation"))
        {
            // Resetting first lets the flip replay from the start on every press.
            tweenRotation.ResetToBeginning();
            tweenRotation.PlayForward();
        }
    }
}
