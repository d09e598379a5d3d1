// Stand-in for NGUI's UIEventTrigger: runs its lists on the click, press, release and drag messages.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    /// <summary>
    /// NGUI's trigger also has hover, select, double-click and drag start, end, over and out lists.
    /// </summary>
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onDrag = new List<EventDelegate>();

    void run(List<EventDelegate> list)
    {
        if (current != null || !NGUITools.isClickable(gameObject))
        {
            return;
        }
        current = this;
        EventDelegate.Execute(list);
        current = null;
    }

    void OnPress(bool pressed)
    {
        run(pressed ? onPress : onRelease);
    }

    void OnClick()
    {
        run(onClick);
    }

    void OnDrag(Vector2 delta)
    {
        run(onDrag);
    }
}
