// Stand-in for NGUI's UIDragScrollView: dragging the object scrolls the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && enabled)
        {
            scrollView.MoveRelative(new Vector3(delta.x, delta.y, 0f) * UIRoot.GetPixelSizeAdjustment(gameObject));
        }
    }
}
