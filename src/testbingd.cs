/*
 * mState starts as Waiting, and the button sets it to Complete; nothing sets it back, so IsWaiting
 * reads false before the first click and true after it.
 */
using UnityEngine;

public class testbingd : MonoBehaviour {

    public enum State
    {
        Waiting,
            Complete,
    }


    private State mState = State.Waiting;
    public bool IsWaiting
    {
        get
        {
            return this.mState == State.Complete;
        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"mState")) 
        {
            mState = State.Complete;
        }
    }
}
