// Stand-in for NGUI's UILabel: a widget showing a text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] bool mApplyGradient = false;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public bool applyGradient
    {
        get { return mApplyGradient; }
        set { mApplyGradient = value; }
    }
}
