// Stand-in for NGUI's UIEventListener: delegates on an object called from its click, press and drag messages.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public object parameter;

    /// <summary>
    /// Only click, press and drag are relayed; NGUI's listener also has hover, select,
    /// double-click, drop, scroll, key and other delegates.
    /// </summary>
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    void OnClick()
    {
        if (onClick != null && NGUITools.isClickable(gameObject))
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null && NGUITools.isClickable(gameObject))
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null && NGUITools.isClickable(gameObject))
        {
            onDrag(gameObject, delta);
        }
    }
}
