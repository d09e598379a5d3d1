// Stand-in for NGUI's UIRoot: the top of a UI, scaled so that one unit of its children is one virtual pixel.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        PixelPerfect,
        FixedSize,
        FixedSizeOnMobiles,
    }

    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    public int activeHeight
    {
        get
        {
            int height = System.Math.Max(2, Screen.height);
            if (scalingStyle == Scaling.FixedSize)
            {
                return manualHeight;
            }
            // FixedSizeOnMobiles falls through to this screen-height clamp on every platform,
            // where NGUI returns manualHeight for it on mobile builds.
            if (height < minimumHeight)
            {
                return minimumHeight;
            }
            if (height > maximumHeight)
            {
                return maximumHeight;
            }
            return height;
        }
    }

    public float pixelSizeAdjustment
    {
        get { return (float)activeHeight / System.Math.Max(2, Screen.height); }
    }

    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }

    void Awake()
    {
        updateScale();
    }

    void Update()
    {
        updateScale();
    }

    void updateScale()
    {
        float size = 2f / activeHeight;
        Vector3 ls = transform.localScale;
        if (ls.x != size || ls.y != size || ls.z != size)
        {
            transform.localScale = new Vector3(size, size, size);
        }
    }
}
