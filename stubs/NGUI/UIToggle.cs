// Stand-in for NGUI's UIToggle: a checkbox or, with a group number, one of a set of radio buttons.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group = 0;
    public UIWidget activeSprite;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                set(value);
            }
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        set(startsActive);
    }

    void OnClick()
    {
        if (enabled && NGUITools.isClickable(gameObject))
        {
            value = !value;
        }
    }

    void set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle tg in new List<UIToggle>(list))
            {
                if (tg != this && tg != null && tg.group == group)
                {
                    tg.set(false);
                }
            }
        }
        mIsActive = state;
        if (activeSprite != null)
        {
            // Snaps the alpha at once; outside Start, NGUI's toggle fades it in or out with a
            // short TweenAlpha.
            activeSprite.alpha = state ? 1f : 0f;
        }
        UIToggle tmp = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = tmp;
    }
}
