// Stand-in for NGUI's UIPanel: groups widgets with an alpha, a depth and a clip region.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>
    /// Center x, y and size width, height of the clip region in the panel's space, before clipOffset.
    /// </summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    /// <summary>
    /// Corners of the clip region in world space: bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f;
            float y0 = cr.y - cr.w * 0.5f;
            float x1 = x0 + cr.z;
            float y1 = y0 + cr.w;
            Transform t = transform;
            return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
        }
    }

    /// <summary>
    /// Moves the panel by a world offset while its clip region stays where it is on screen.
    /// </summary>
    public void moveContent(Vector3 worldOffset)
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        t.position = t.position + worldOffset;
        Vector3 moved = t.localPosition - before;
        mClipOffset = new Vector2(mClipOffset.x - moved.x, mClipOffset.y - moved.y);
    }
}
