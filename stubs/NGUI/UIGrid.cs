// Stand-in for NGUI's UIGrid: lays its active children out in cells, row by row or column by column.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    bool mReposition = false;

    public bool repositionNow
    {
        // Setting false here clears a pending reposition; NGUI's setter acts only on true and also
        // turns the component back on.
        set
        {
            mReposition = value;
        }
    }

    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; i++)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        return list;
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        mReposition = false;
        int x = 0;
        int y = 0;
        foreach (Transform t in GetChildList())
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
        UICenterOnChild center = GetComponent<UICenterOnChild>();
        if (center != null && center.enabled)
        {
            center.Recenter();
        }
    }
}
