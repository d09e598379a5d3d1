/*
 * Keeps a single GameModelItem selected. Setting CurrentItem clears the old item's IsSelect and
 * sets the new one's, and Start selects the first item in lsGameModelItem.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModelItemsController : MonoBehaviour {

    public List<GameModelItem> lsGameModelItem;
    private GameModelItem currentItem;
    public GameModelItem CurrentItem
    {
        get
        {
            return currentItem;
        }
        set
        {
            if(currentItem != null)
            {
                currentItem.IsSelect = false;
            }
            currentItem = value;
            currentItem.IsSelect = true;
        }
    }

	void Start () {
        this.init();
	}

    private void init()
    {
        // Requires lsGameModelItem to hold at least one item.
        this.CurrentItem = this.lsGameModelItem[0];
    }

    
}
