/*
 * Turns an NGUI drag into a swipe event by summing the drag deltas and comparing the total x with
 * the offsets when the drag ends.
 */
using System;
using UnityEngine;

public class NGUISwipController : MonoBehaviour {

    public enum SwipeType
    {
        None,Left,Right
    }
    private Vector2 originVect;

    void Start()
    {
	
	}
	
	void Update () {
	
	}

    void OnDrag( Vector2 delta )
    {
        originVect += delta;
    }

    void OnDragStart()
    {
        originVect = Vector2.zero;
    }

    void OnDragEnd()
    {
        // Example: a total x of 45 exceeds rightOffset 30 and raises rightSwipEvent, and -45
        // raises leftSwipEvent. Any total from -30 to 30 raises neither.
        if (originVect.x > rightOffset && rightSwipEvent != null)
            rightSwipEvent(this, null);
        if (originVect.x < leftOffset && leftSwipEvent != null)
            leftSwipEvent(this, null);
    }

    public float rightOffset = 30;
    public float leftOffset = -30;
    public float upOffset;
    public float downOffset;
    
    public event EventHandler rightSwipEvent;
    public event EventHandler leftSwipEvent;
}
