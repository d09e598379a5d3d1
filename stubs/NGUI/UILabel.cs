// Stand-in for NGUI's UILabel: a widget showing a text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] bool mApplyGradient = false;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        // Only stores the text; NGUI's label also marks itself changed to rebuild its geometry.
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

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }
}
