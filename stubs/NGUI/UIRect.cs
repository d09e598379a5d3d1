// Stand-in for NGUI's UIRect: the base of widgets and panels.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public UIRoot root
    {
        get { return NGUITools.FindInParents<UIRoot>(gameObject); }
    }
}
