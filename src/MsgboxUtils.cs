/*
 * Shows a message box panel with a title and sends the confirm or cancel choice to callbacks given
 * by show. The UIPanel on the same GameObject is looked up on first use and cached. show stores
 * both callbacks and sets the title label, then activates the panel at depth 100. confirm and
 * cancel hide the panel before calling their callback, so a callback can call show again and leave
 * the box visible.
 */
using UnityEngine;
using System;

public class MsgboxUtils : MonoBehaviour
{
    public Action confirmAction = null;
    public Action cancelAction = null;

    private UIPanel msgPanel;
    public UIPanel MsgPanel {
        get {
            if (msgPanel == null) {
                msgPanel = gameObject.GetComponent<UIPanel>();
            }
            return msgPanel;
        }
    }
    public UILabel label_title;

    private string title;
    public string Title
    {
        get { return title; }
        set
        {
            title = value;
            // label_title must be assigned before Title is set, because the setter writes to it
            // directly.
            label_title.text = title;
        }
    }

    public void show(Action confirmAction, Action cancelAction, string title)
    {
        this.confirmAction = confirmAction;
        this.cancelAction = cancelAction;
        Title = title;

        showPanel();
    }

    public void confirm()
    {
        hideMsgbox();
        if (confirmAction != null)
        {
            confirmAction();
        }
    }

    public void cancel()
    {
		hideMsgbox();
        if (cancelAction != null)
        {
            cancelAction();
        }
    }

    void showPanel()
    {
        MsgPanel.gameObject.SetActive(true);
        MsgPanel.depth = 100;
    }

    public void hideMsgbox()
    {
        MsgPanel.gameObject.SetActive(false);
    }
}
