/*
 * Fills a scroll grid with one MerchandiseItem for each prop card config, then lays out the grid
 * again and resets the scroll view so the list starts at its beginning. Existing children are not
 * removed, so a second init adds more items after the first ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropItemsController : MonoBehaviour {
    List<PropCardConfigModel> ls_dcm;
    public MerchandiseItem mItemPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;
    public string category;
    public void init(List<PropCardConfigModel> ls_dcm) {
        this.ls_dcm = ls_dcm;
        foreach (var item in ls_dcm) {
            GameObject go = NGUITools.AddChild(grid.gameObject, mItemPrefab.gameObject);
            MerchandiseItem mItem = go.GetComponent<MerchandiseItem>();
            mItem.init(item);
        }
        grid.Reposition();
        scrollView.ResetPosition();
    }
}
