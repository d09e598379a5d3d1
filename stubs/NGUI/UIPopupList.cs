// Stand-in for NGUI's UIPopupList: a drop-down list of items, each with its data, and the chosen one;
// a tap opens the list's entries under it, and a tap on an entry chooses it.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;
    GameObject mChild;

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

    // a label an entry, named by its text; a tap on one chooses it and closes the list, as does another tap on the list
    void OnClick()
    {
        if (mChild != null)
        {
            NGUITools.Destroy(mChild);
            return;
        }
        mChild = NGUITools.AddChild(gameObject);
        mChild.name = "Drop-down List";
        foreach (string item in items)
        {
            GameObject entry = NGUITools.AddChild(mChild);
            entry.name = item;
            entry.AddComponent<UILabel>().text = item;
            UIEventListener.Get(entry).onClick = go =>
            {
                NGUITools.Destroy(mChild);
                value = item;
            };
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
