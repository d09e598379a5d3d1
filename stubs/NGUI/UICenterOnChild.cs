// Stand-in for NGUI's UICenterOnChild (with this project's objchange event and MCenteredObject property).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public event OnCenterCallback objchange;

    GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    /// <summary>
    /// Makes the object the centred one without moving anything (the caller moves the strip itself).
    /// </summary>
    public GameObject MCenteredObject
    {
        get { return mCenteredObject; }
        set { setCentered(value); }
    }

    void Start()
    {
        Recenter();
    }

    /// <summary>
    /// Centres on the active child closest to the middle of the panel's view.
    /// </summary>
    public void Recenter()
    {
        Transform trans = transform;
        Vector3 center = viewCenter();
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            float dist = Vector3.Distance(t.position, center);
            if (dist < min)
            {
                min = dist;
                closest = t;
            }
        }
        if (closest != null)
        {
            CenterOn(closest);
        }
    }

    /// <summary>
    /// Scrolls the scroll view (if there is one) so the target is in the middle of its view.
    /// </summary>
    public void CenterOn(Transform target)
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scrollView != null && scrollView.panel != null)
        {
            Vector3 offset = viewCenter() - target.position;
            if (scrollView.movement == UIScrollView.Movement.Horizontal)
            {
                offset.y = 0f;
            }
            else if (scrollView.movement == UIScrollView.Movement.Vertical)
            {
                offset.x = 0f;
            }
            offset.z = 0f;
            scrollView.panel.moveContent(offset);
        }
        setCentered(target.gameObject);
    }

    Vector3 viewCenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null)
        {
            return transform.position;
        }
        Vector3[] corners = panel.worldCorners;
        return (corners[0] + corners[2]) * 0.5f;
    }

    void setCentered(GameObject go)
    {
        mCenteredObject = go;
        if (onCenter != null)
        {
            onCenter(go);
        }
        if (objchange != null)
        {
            objchange(go);
        }
    }
}
