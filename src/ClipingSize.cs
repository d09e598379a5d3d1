/*
 * Once, at Start, this component sets the width of the UIPanel on the same object so the clip
 * region fits the current NGUIWH screen size measured against a reference resolution. The clip
 * region's centre and height stay as they were.
 */
using UnityEngine;
public class ClipingSize : MonoBehaviour
{
    public int ManualWidth = 1280;
    public int ManualHeight = 800;
    public bool useMin = false;

    private UIPanel mpanel;
    public UIPanel Mpanel
    {
        get
        {
            if (mpanel == null)
            {
                mpanel = GetComponent<UIPanel>();
            }
            return mpanel;
        }
    }

    void Start()
    {
        scale();
    }

    void scale()
    {
        float ratioX = (float)NGUIWH.NGUIWidth / ManualWidth;
        float ratioY = (float)NGUIWH.NGUIHeight / ManualHeight;
        // useMin picks the smaller axis ratio and otherwise the larger. For example, a 1280x720
        // screen against 1280x800 gives ratioX 1 and ratioY 0.9, so the width becomes 1280 with
        // max or 1152 with min.
        float ratio = useMin ? Mathf.Min(ratioX, ratioY) : Mathf.Max(ratioX, ratioY);
        Mpanel.baseClipRegion = new Vector4(Mpanel.baseClipRegion.x, Mpanel.baseClipRegion.y, ManualWidth * ratio, Mpanel.baseClipRegion.w);
    }
}
