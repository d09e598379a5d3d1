// Stand-in for NGUI's UIProgressBar: a 0 to 1 value that runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val)
            {
                return;
            }
            // Stores the value and notifies; NGUI's bar also redraws its foreground and thumb
            // here.
            mValue = val;
            UIProgressBar tmp = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = tmp;
        }
    }
}
