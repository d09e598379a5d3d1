/*
 * Shows one map card. init fills in the name, the maximum player count, one difficulty star per
 * DiffNum, and loads the map picture. A click asks the parent NewMapItemsController to slide this
 * card to the centre unless it is already centred. The parent controller is found with
 * GetComponentInParent on first use and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class NewMapItem : MonoBehaviour {

    public UILabel label_name;
    public UILabel label_num;

    public UIGrid grid;
    public GameObject diffStarPrefab;

    public MapConfigModel mapConfigModel;

    public UITexture texture_map;

    NewMapItemsController mNewMapItemsController;
    public NewMapItemsController MNewMapItemsController
    {
        get 
        {
            if (mNewMapItemsController == null)
            {
                mNewMapItemsController = GetComponentInParent<NewMapItemsController>();
            }
            return mNewMapItemsController; 
        }
        set { mNewMapItemsController = value; }
    }


    TweenPosition mtweenPosition;

    /// <summary>
    /// Created on first read by adding a TweenPosition to the parent object; later reads return the
    /// cached component.
    /// </summary>
    public TweenPosition MtweenPosition
    {
        get
        {
            if (mtweenPosition == null)
            {
                mtweenPosition = transform.parent.gameObject.AddComponent<TweenPosition>();
            }
            return mtweenPosition;
        }
        set { mtweenPosition = value; }
    }


    public void init(MapConfigModel mapConfigModel)
    {
        this.mapConfigModel = mapConfigModel;
        GameDebug.Log("mapConfigModel.id    " + mapConfigModel.Id);
        label_name.text = mapConfigModel.Name;
        label_num.text = mapConfigModel.MaxPersonNum + string.Empty;
        // Example: DiffNum 3 adds three star children; grid.Reposition then lays them out.
        for (int i = 0; i <mapConfigModel.DiffNum ; i++)
        {
            NGUITools.AddChild(grid.gameObject, diffStarPrefab.gameObject);
        }
        StartCoroutine(setMap(mapConfigModel.Pic_Name));
        grid.Reposition();

    }

    IEnumerator setMap(string mapName)
    {
        string filePath = Path.Combine(Utils.getPlatformPath("maps"), mapName + ".png");
        WWW www = new WWW(filePath);
        yield return www;
        texture_map.mainTexture = www.texture;
        www.Dispose();
    }
	
	void OnClick () {
        NewMapItem curMapItem= MNewMapItemsController.getCurItem();
        // Clicking the card that is already centred does nothing.
        if (curMapItem.Equals(this))
        {
            return;
        }
        MNewMapItemsController.flip(gameObject);


	}
}
