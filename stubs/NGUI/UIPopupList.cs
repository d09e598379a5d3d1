// Stand-in for NGUI's UIPopupList: a drop-down list of items, each with its data, and the chosen one.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value)
            {
                return;
            }
            mSelectedItem = value;
            UIPopupList tmp = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = tmp;
        }
    }

    public object data
    {
        get
        {
            int index = items.IndexOf(mSelectedItem);
            return index > -1 && index < itemData.Count ? itemData[index] : null;
        }
    }

    public void Clear()
    {
        items.Clear();
        itemData.Clear();
    }

    public void AddItem(string text)
    {
        AddItem(text, null);
    }

    public void AddItem(string text, object data)
    {
        items.Add(text);
        itemData.Add(data);
    }
}
