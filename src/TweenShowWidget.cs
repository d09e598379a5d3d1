/*
 * Slides a widget by offset, using a TweenPosition component added on first use.
 */
using UnityEngine;

public class TweenShowWidget : MonoBehaviour {
    public Vector3 offset;
    private TweenPosition mTweenPosition;
    public TweenPosition MTweenPosition
    {
        get
        {
            if (mTweenPosition==null)
            {
                mTweenPosition=gameObject.AddComponent<TweenPosition>();
            }
            return mTweenPosition;
        }
    }
    private bool isOut=false;
    private Vector3 originPos;
    private bool first = true;
    public float duration = 0.3f;
    public void playForward()
    {
        if (first)
        {
            // The start position is captured only on the first call, so every call tweens from the
            // same origin to origin minus offset; for example, origin (0,100,0) with offset
            // (0,50,0) ends at (0,50,0).
            originPos = transform.localPosition;
        }
        first = false;
        MTweenPosition.ResetToBeginning();
        gameObject.SetActive(true);
        MTweenPosition.from = originPos;
        MTweenPosition.to = originPos - offset;
        MTweenPosition.duration = duration;
        MTweenPosition.PlayForward();
    }
    public void playBackward() { 
    
    }
}
