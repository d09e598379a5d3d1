// Stand-in for NGUI's UITooltip: one tooltip label shown with a text and hidden again, faded by alpha.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    static UITooltip mInstance;

    public UILabel text;
    public UISprite background;
    public float appearSpeed = 10f;

    float mCurrent = 0f;
    float mTarget = 0f;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void Start()
    {
        setAlpha(0f);
    }

    void Update()
    {
        if (mCurrent != mTarget)
        {
            mCurrent = Mathf.Lerp(mCurrent, mTarget, Time.deltaTime * appearSpeed);
            if (Mathf.Abs(mCurrent - mTarget) < 0.001f)
            {
                mCurrent = mTarget;
            }
            setAlpha(mCurrent);
        }
    }

    void setAlpha(float val)
    {
        if (text != null)
        {
            text.alpha = val;
        }
        if (background != null)
        {
            background.alpha = val;
        }
    }

    /// <summary>
    /// Only sets the text and the target alpha; NGUI's tooltip also sizes the background to the
    /// text and moves it next to the last touch.
    /// </summary>
    void setText(string tooltipText)
    {
        if (text != null && !string.IsNullOrEmpty(tooltipText))
        {
            mTarget = 1f;
            text.text = tooltipText;
        }
        else
        {
            mTarget = 0f;
        }
    }

    public static void Show(string tooltipText)
    {
        if (mInstance != null)
        {
            mInstance.setText(tooltipText);
        }
    }

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.mTarget = 0f;
        }
    }
}
