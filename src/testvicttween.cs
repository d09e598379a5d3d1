/*
 * One button plays the assigned position and scale tweens forward together.
 */
using UnityEngine;

public class testvicttween : MonoBehaviour {
    public TweenPosition tp;
    public TweenScale ts;
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"动画"))
        {
            
            tp.PlayForward();
            ts.PlayForward();
        }
    }
}
