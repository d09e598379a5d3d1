using UnityEngine;

/// <summary>
/// Fades the widget or panel on this object in (playForward, from transparent) or out
/// (playReverse, from where it is) over duration seconds.
/// </summary>
public class GrowingAlpha : MonoBehaviour
{
    public float duration = 0.3f;

    private UIRect mRect;
    private float targetAlpha = 1f;

    public UIRect MRect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            return mRect;
        }
    }

    public void playForward()
    {
        MRect.alpha = 0f;
        targetAlpha = 1f;
    }

    public void playReverse()
    {
        targetAlpha = 0f;
    }

    void Update()
    {
        float alpha = MRect.alpha;
        if (alpha == targetAlpha)
        {
            return;
        }
        float step = Time.deltaTime / duration;
        MRect.alpha = alpha < targetAlpha ? Mathf.Min(alpha + step, targetAlpha) : Mathf.Max(alpha - step, targetAlpha);
    }
}
