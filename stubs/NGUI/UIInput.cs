// Stand-in for NGUI's UIInput: a text field whose label shows its value (or the default text when empty).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public bool selectAllTextOnFocus = true;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText;

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null)
            {
                value = "";
            }
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            updateLabel();
            executeOnChange();
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value;
            updateLabel();
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        // This only changes the static selection; NGUI routes selection through
        // UICamera.selectedObject, which also starts keyboard input, and none of that happens in
        // this stub.
        set
        {
            if (value)
            {
                selection = this;
            }
            else if (selection == this)
            {
                selection = null;
            }
        }
    }

    void Start()
    {
        updateLabel();
    }

    void updateLabel()
    {
        if (label != null)
        {
            if (mDefaultText == null)
            {
                mDefaultText = label.text;
            }
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
        }
    }

    void executeOnChange()
    {
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    void OnDestroy()
    {
        if (selection == this)
        {
            selection = null;
        }
    }
}
