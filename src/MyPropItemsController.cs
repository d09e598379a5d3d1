/*
 * Builds and tracks the row of prop cards in the game's prop bar. init makes a card for each owned
 * prop whose config category is 游戏, then lays out the grid. CurPropItem lets the cards select
 * themselves and turns the old card's mode off before turning the new one's on. CanUse passes its
 * value to the zoom calls on gameInfoController and always reads as false during the game
 * tutorial.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MyPropItemsController : MonoBehaviour
{
    public UIGrid grid;
    public UIScrollView uiScrollView;
    public MyPropItem myPropItemPrefab;
    public List<MyPropItem> ls_myProps = new List<MyPropItem>();

    private MyPropItem curPropItem;

    public MyPropItem CurPropItem
    {
        get { return curPropItem; }
        set
        {
            // Setting the same card again returns early, so its bounce does not replay. Setting
            // null deactivates the current card and leaves no card chosen.
            if (curPropItem == value)
            {
                return;
            }
            if (curPropItem != null)
            {
                curPropItem.MOperateMode = MyPropItem.OperateMode.DeActive;
            }
            curPropItem = value;
            if (curPropItem != null)
            {
                curPropItem.MOperateMode = MyPropItem.OperateMode.Active;
            }
        }
    }
    public GameInfoController gameInfoController;
    bool canUse;
    public bool CanUse
    {
        get
        {
            // The tutorial flag overrides the stored value only when it is read; the setter still
            // stores the value and zooms.
            if(Flag.isGameTutorial)
            {
                return false;
            }
            return canUse;
        }
        set
        {
            canUse = value;
            if (!canUse)
            {
                gameInfoController.zoomIn();
            }
            else
            {
                gameInfoController.zoomOut();
            }
        }
    }

    void Start()
    {
        init();
    }

    public void init()
    {

        if (GlobalController.myInfo.Dic_allProps == null || GlobalController.myInfo.Dic_allProps.Count == 0)
        {//如果没有任何道具, 什么操作都不要做
            return;
        }
        foreach (var item in GlobalController.myInfo.Dic_allProps)
        {

            // Each owned prop id is matched to its config by Id, and only configs whose category
            // is 游戏 get a card.
            PropCardConfigModel pcc = Utils.propCardConfigs.PropCardConfigModels.
                Where(item2 => item2.Id == item.Key).FirstOrDefault<PropCardConfigModel>();
            if (pcc.Categroy == "游戏")
            {
                addPropItem(pcc);
            }
        }
        // Layout runs once after all cards are added, not once per card.
        grid.Reposition();
        uiScrollView.ResetPosition();
    }

    public void addPropItem(PropCardConfigModel pcc)
    {
        GameObject go_propItem = NGUITools.AddChild(grid.gameObject, myPropItemPrefab.gameObject);

        MyPropItem mpi = go_propItem.GetComponent<MyPropItem>();
        // The prefab's rotation is copied onto the new child, so the card faces the same way as
        // the prefab.
        mpi.transform.localEulerAngles = myPropItemPrefab.transform.localEulerAngles;
        mpi.init(pcc);
        ls_myProps.Add(mpi);
    }

    public void removePropItem(MyPropItem mpi)
    {
        ls_myProps.Remove(mpi);
        // Destroyed at once rather than at the end of the frame, so the Reposition that follows no
        // longer counts the card.
        DestroyImmediate(mpi.gameObject);
        grid.Reposition();
    }

    public void removePropItem(string propId)
    {
        // An id that is not among the shown cards is logged and nothing is removed.
        MyPropItem mpi = ls_myProps.Where(item => item.pcc.Id == propId).FirstOrDefault<MyPropItem>();
        if (mpi == null)
        {
            GameDebug.Log("propId---->" + propId);
            return;
        }
        removePropItem(mpi);
    }

    public void setCurrent(MyPropItem mpi)
    {
        CurPropItem = mpi;
    }
    /// <summary>
    /// Clearing the current card through CurPropItem also turns its mode to DeActive.
    /// </summary>
    public void cancelCurrent()
    {
        CurPropItem = null;
    }

    public void setEnableProp(bool isEnable)
    {
        CanUse = isEnable;
    }

}
