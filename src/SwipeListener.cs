/*
 * Forwards swipe events from nsc to the nearest MapItemsController among the parents: a left swipe
 * calls leftMove and a right swipe calls rightMove.
 */
using UnityEngine;
using System;

public class SwipeListener : MonoBehaviour
{
    public NGUISwipController nsc;

    private MapItemsController mmapItemsController;

    public MapItemsController MmapItemsController
    {
        get
        {
            if (mmapItemsController == null)
            {
                // Looked up on first use and cached once found.
                mmapItemsController = GetComponentInParent<MapItemsController>();
            }
            return mmapItemsController;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Subscribed in Start and removed in OnDestroy.
        nsc.leftSwipEvent += nsc_leftSwipEvent;
        nsc.rightSwipEvent += nsc_rightSwipEvent;
    }

    void OnDestroy()
    {
        nsc.leftSwipEvent -= nsc_leftSwipEvent;
        nsc.rightSwipEvent -= nsc_rightSwipEvent;
    }

    void nsc_rightSwipEvent(object sender, EventArgs e)
    {
        MmapItemsController.rightMove();
    }

    void nsc_leftSwipEvent(object sender, EventArgs e)
    {
        MmapItemsController.leftMove();
    }
}
