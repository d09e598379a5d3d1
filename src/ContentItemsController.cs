/*
 * Builds a scrollable grid of merchandise entries from a list of config models and pushes payment
 * content into them. init must run first, because every updatePayMode overload works over the
 * entry list it fills. Each overload hands a Content, or null, to the matching entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ContentItemsController : MonoBehaviour
{

    public MerchandiseItem mItemPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;

    public string category;
    public PreviewController previewController;
    public List<MerchandiseItem> ls_merchandiseItem = new List<MerchandiseItem>();

    private List<MerchaniseConfigModel> ls_dcm;

    /// <summary>
    /// Each call appends new children to the grid and the list, so a second call adds to the
    /// earlier entries rather than replacing them. Reposition and ResetPosition run once, after all
    /// entries are added.
    /// </summary>
    public void init(List<MerchaniseConfigModel> ls_dcm)
    {
        this.ls_dcm = ls_dcm;
        foreach (var mcm in ls_dcm)
        {
            MerchandiseItem mItem =
                NGUITools.AddChild(grid.gameObject, mItemPrefab.gameObject).GetComponent<MerchandiseItem>();
            mItem.init(mcm);
            ls_merchandiseItem.Add(mItem);
        }

        grid.Reposition();
        scrollView.ResetPosition();
    }

    public void updatePayMode(Content content)
    {
        foreach (var item in ls_merchandiseItem)
        {
            item.updatePayMode(content);
        }
    }

    public void updatePayMode(List<Content> ls_content)
    {
        if (ls_content == null)
        {
            foreach (var item in ls_merchandiseItem)
            {
                item.updatePayMode(null);
            }
            return;
        }
        // Each entry takes the first content whose DetailCategory equals its config's Categroy, or
        // null when none matches.
        foreach (var item in ls_merchandiseItem)
        {
            Content content = ls_content.Where(item2 => item2.DetailCategory == item.mcm.Categroy).FirstOrDefault();
            item.updatePayMode(content);
        }
    }


    public void updatePayMode(string merId, Content content)
    {
        MerchandiseItem mItem = ls_merchandiseItem.Where(item => item.mcm.Id == merId).FirstOrDefault();
        mItem.updatePayMode(content);
    }
}
