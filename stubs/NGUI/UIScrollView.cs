// Stand-in for NGUI's UIScrollView: moves the content of its clipped panel, keeping the clip region in place.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement = Movement.Horizontal;

    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    /// <summary>
    /// World bounds (min, max) of the widgets under the panel; false when there is none.
    /// </summary>
    bool getContentBounds(out Vector3 min, out Vector3 max)
    {
        min = Vector3.zero;
        max = Vector3.zero;
        bool found = false;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            foreach (Vector3 c in w.worldCorners)
            {
                if (!found)
                {
                    min = c;
                    max = c;
                    found = true;
                    continue;
                }
                min = new Vector3(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y), Mathf.Min(min.z, c.z));
                max = new Vector3(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y), Mathf.Max(max.z, c.z));
            }
        }
        return found;
    }

    /// <summary>
    /// Scrolls so that 0 shows the left (top) end of the content and 1 its right (bottom) end.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null)
        {
            return;
        }
        Vector3 min, max;
        if (!getContentBounds(out min, out max))
        {
            return;
        }
        Vector3[] clip = panel.worldCorners;
        Vector3 clipMin = clip[0];
        Vector3 clipMax = clip[2];
        float dx = clipMin.x - x * ((max.x - min.x) - (clipMax.x - clipMin.x)) - min.x;
        float dy = clipMax.y + y * ((max.y - min.y) - (clipMax.y - clipMin.y)) - max.y;
        if (movement == Movement.Horizontal)
        {
            dy = 0f;
        }
        else if (movement == Movement.Vertical)
        {
            dx = 0f;
        }
        panel.moveContent(new Vector3(dx, dy, 0f));
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    /// <summary>
    /// Moves the content by an offset in the panel's space, along the allowed axes only.
    /// </summary>
    public void MoveRelative(Vector3 relative)
    {
        if (panel == null)
        {
            return;
        }
        if (movement == Movement.Horizontal)
        {
            relative.y = 0f;
        }
        else if (movement == Movement.Vertical)
        {
            relative.x = 0f;
        }
        Transform t = panel.transform;
        t.localPosition = t.localPosition + new Vector3(relative.x, relative.y, 0f);
        panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
    }
}
