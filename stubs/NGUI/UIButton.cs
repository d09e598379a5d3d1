// Stand-in for NGUI's UIButton: runs its onClick list on a click while enabled, swaps its sprite by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Pressed,
        Disabled,
    }

    public static UIButton current;

    public GameObject tweenTarget;
    public string pressedSprite;
    public string disabledSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] bool mEnabled = true;
    bool mInitDone = false;
    State mState = State.Normal;
    UISprite mSprite;

    public string normalSprite
    {
        get
        {
            init();
            return mNormalSprite;
        }
        set
        {
            init();
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                setSprite(value);
            }
        }
    }

    public bool isEnabled
    {
        // This stub keeps its own mEnabled flag. NGUI derives isEnabled from the collider instead,
        // so a button with no collider counts as enabled here but not in NGUI.
        get { return enabled && mEnabled; }
        set
        {
            init();
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            setState(value ? State.Normal : State.Disabled);
        }
    }

    void Awake()
    {
        init();
    }

    void init()
    {
        if (mInitDone)
        {
            return;
        }
        mInitDone = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        mSprite = tweenTarget.GetComponent<UISprite>();
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite))
        {
            mNormalSprite = mSprite.spriteName;
        }
    }

    void setState(State state)
    {
        mState = state;
        if (state == State.Pressed && !string.IsNullOrEmpty(pressedSprite))
        {
            setSprite(pressedSprite);
        }
        else if (state == State.Disabled && !string.IsNullOrEmpty(disabledSprite))
        {
            setSprite(disabledSprite);
        }
        else
        {
            setSprite(mNormalSprite);
        }
    }

    void setSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp))
        {
            mSprite.spriteName = sp;
        }
    }

    void OnPress(bool isPressed)
    {
        if (!isEnabled)
        {
            return;
        }
        init();
        setState(isPressed ? State.Pressed : State.Normal);
    }

    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}
