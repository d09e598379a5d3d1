/*
 * Builds the scrolling row of map cards, one for each entry in Utils.mapConfigs.MapConfigModel,
 * and slides the row so that a clicked card becomes the centred one. The current card is whatever
 * UICenterOnChild reports as centred. mFlip updates that before it starts the tween, so a card
 * clicked during the slide already sees the new centre.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewMapItemsController : MonoBehaviour {

    public NewMapItem mapItemPrefab;
    public UIGrid grid;

    UICenterOnChild mUICenterOnChild;

    public UICenterOnChild MUICenterOnChild
    {
        get 
        {
            if (mUICenterOnChild == null)
            {
                mUICenterOnChild = GetComponent<UICenterOnChild>();
            }
            return mUICenterOnChild; 
        }
        set { mUICenterOnChild = value; }
    }
	// Use this for initialization
	void Start () {
        init();
	}
	
    public void init()
    {
        for (int i = 0; i < Utils.mapConfigs.MapConfigModel.Length; i++)
        {
            NewMapItem mapItem = NGUITools.AddChild(grid.gameObject, mapItemPrefab.gameObject).GetComponent<NewMapItem>();
            mapItem.init(Utils.mapConfigs.MapConfigModel[i]);
        }
        grid.Reposition();
    }

    public NewMapItem getCurItem()
    {
        return MUICenterOnChild.centeredObject.GetComponent<NewMapItem>();
    }

    public void setCurItem(GameObject mapItem)
    {
        MUICenterOnChild.MCenteredObject = mapItem;
    }

    public void flip(GameObject toMap)
    {
        StartCoroutine(mFlip(toMap));
    }

    /// <summary>
    /// Blocks a second flip while the 0.4 s tween of the first is still running.
    /// </summary>
    bool isFlip = false;

    IEnumerator mFlip(GameObject toMap)
    {
        if (isFlip)
        {
            yield break;
        }

        GameObject curMapItem = MUICenterOnChild.centeredObject;

        if (curMapItem.Equals(gameObject))
        {
            yield break;
        }

        Vector3 formPos = curMapItem.transform.position;
        // Moving the row by offset puts the target where the current card was. Example: current
        // card at x=0 and target at x=2 give offset -2, so the row moves 2 to the left.
        float offset = formPos.x - toMap.transform.position.x;

        setCurItem(toMap);

        isFlip = true;
        TweenPosition.Begin(transform.gameObject, 0.4f, new Vector3(transform.position.x + offset, transform.position.y, transform.position.z), true);

        // Waits for the tween's duration before another flip is allowed.
        yield return new WaitForSeconds(0.4f);
        isFlip = false;
    }
}
