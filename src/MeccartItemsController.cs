/*
 * Manages the shopping cart. Rows are MeccartItem children of grid, tracked in ls_mrccartItems,
 * and dic_merchandises is keyed by config model so duplicates can be spotted. Every add or remove
 * repositions the grid and calls init, which totals the rows' current prices into diamond and coin
 * by price type. purchase checks those totals against the player's balances and sends one
 * PurchaseModel per row. The panel opens either as a normal cart or as a pass cart filled by
 * MerchandisePassController; hiding a pass cart empties it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class MeccartItemsController : MonoBehaviour {
    public UISprite sprite_diamond;
    public UISprite sprite_coin;
    public UILabel label_diamon;
    public UILabel label_coin;
    public UILabel label_title;
    private List<MeccartItem> ls_mrccartItems = new List<MeccartItem>();
    public MeccartItem meccartItemPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;
    public MerchandisePassController merchandisePassController;
    public UIPanel meccartPanel;
    public MeccartFly mf;
    /// <summary>
    /// Cart membership of this controller's rows, so it goes with them; the value is not read back
    /// as a count anywhere here.
    /// </summary>
    public Dictionary<MerchaniseConfigModel, int> dic_merchandises=new Dictionary<MerchaniseConfigModel, int>();
    /// <summary>
    /// Totals from the latest init; purchase reads them, so init must run after every change to a
    /// row.
    /// </summary>
    private int diamond;
    private int coin;

    public void addItem(MerchaniseConfigModel mcm) {
        MeccartItem mi = NGUITools.AddChild(grid.gameObject, meccartItemPrefab.gameObject).GetComponent<MeccartItem>();
        mi.init(mcm);
        ls_mrccartItems.Add(mi);
        // Marks the model as being in the cart; addToMeccart checks this key to refuse or merge
        // duplicates.
        dic_merchandises[mcm]=1;
        grid.Reposition();
        scrollView.ResetPosition();
        init();
    }
    public void removeItem(MeccartItem mi) {
        this.ls_mrccartItems.Remove(mi);
        dic_merchandises.Remove(mi.mcm);
        // Destroys the row at once rather than at the end of the frame, so the Reposition that
        // follows no longer lays it out.
        DestroyImmediate(mi.gameObject);
        grid.Reposition();
        scrollView.ResetPosition();
        init();
    }
    public void clearItems() {
        ls_mrccartItems.Clear();
        dic_merchandises.Clear();

        // Destroys every MeccartItem found under the grid, not only the rows tracked in the list.
        foreach (var item in grid.GetComponentsInChildren<MeccartItem>()) {
            DestroyImmediate(item.gameObject);
        }
        init();
    }
    public void removeItem(MerchaniseConfigModel mcm) {
        // Matches by Id, unlike the dictionary, which is keyed by the model itself.
        MeccartItem mi = ls_mrccartItems.Where(item => item.mcm.Id == mcm.Id).FirstOrDefault();
        if (mi != null) {
            removeItem(mi);
        }
    }
    IEnumerator delayReposition() {
        yield return new WaitForEndOfFrame();
        grid.Reposition();
        scrollView.ResetPosition();
    }

    public void init() {
        diamond = 0;
        coin = 0;
        foreach (var item in ls_mrccartItems) {
            // Price types are compared in lower case; a row whose type is neither rmb nor coin
            // adds to neither total. For example, a 10-diamond row plus a prop row of 2 × 50 coins
            // gives diamond 10 and coin 100.
            if (item.getPriceType().ToLower() == Flag.rmbPriceType) {
                diamond += item.getCurPrice();
            } else if (item.getPriceType().ToLower() == Flag.coinPriceType) {
                coin += item.getCurPrice();
            }
        }
        label_coin.text = coin + string.Empty;
        label_diamon.text = diamond + string.Empty;
    }
    public void showMeccartPanel() {
        label_title.text=Flag.meccartTitle;
        // An empty normal cart shows a tooltip and stays closed, whereas the pass version below
        // opens regardless.
        if (ls_mrccartItems.Count == 0) {
            MyUIToolTip.Show(Flag.meccartNoMer);
            return;
        }
        meccartPanel.gameObject.SetActive(true);
    }
    public void showAsMeccartPassPanel() {
        label_title.text=Flag.meccartPassTitle;
        meccartPanel.gameObject.SetActive(true);
    }

    public void hideMeccartPanel() {
        meccartPanel.gameObject.SetActive(false);
        // Only a cart filled through the pass is emptied on close; a normal cart keeps its rows.
        if (merchandisePassController.hasMerPass) {
            merchandisePassController.hasMerPass=false;
            clearItems();
        }
    }

    public void addContentsToMeccart(List<string> ls_contents, string category) {
        MerchaniseConfigModel mcm=null;
        // Only these three literal categories add anything; each id is looked up for the current
        // role.
        switch (category) {
            case "装扮":
                foreach (var item in ls_contents) {
                    mcm = Utils.getMCMbyCatAndId(GlobalController.rolePlayerInfo.RoleID, "装扮", string.Empty, item);
                    addItem(mcm);
                }
                break;
            case "动作":
                foreach (var item in ls_contents) {
                    mcm = Utils.getMCMbyCatAndId(GlobalController.rolePlayerInfo.RoleID, "动作", string.Empty, item);
                    addItem(mcm);
                }
                break;
            case "声音":
                foreach (var item in ls_contents) {
                    mcm = Utils.getMCMbyCatAndId(GlobalController.rolePlayerInfo.RoleID, "声音", string.Empty, item);
                    addItem(mcm);
                }
                break;
            default:
                break;
        }

    }

    public void addToMeccart(MerchaniseConfigModel mcm, GameObject merObj) {

        // Adding a prop card that is already in the cart raises that row's quantity through
        // operateAdd. Any other merchandise can be added only once: a repeat shows a tooltip and
        // plays no animation.
        if (mcm is PropCardConfigModel) {
            if (dic_merchandises.ContainsKey(mcm)) {
                dic_merchandises[mcm] = dic_merchandises[mcm]++;
                MeccartItem mi= ls_mrccartItems.Where(item => item.mcm.Equals(mcm)).FirstOrDefault();
                mi.operateAdd();
            } else {
                addItem(mcm);
            }
        }else{
            if (dic_merchandises.ContainsKey(mcm)) {
                MyUIToolTip.Show(Flag.hasAddToMert);
                return;
            }
            addItem(mcm);
        }
        
        // Plays the fly animation only when a source object is given; auto-adds pass null.
        if (merObj!=null) {
            mf.startMeccartAni(merObj);
        }
        
    }

    public void purchase() {
        // Both balances are checked before anything is sent; if either is short, a tooltip shows
        // and no request goes out.
        if (GlobalController.myInfo.Diamond < diamond) {
            MyUIToolTip.Show(Flag.diamondNotEnough);
            return;
        }

        if (GlobalController.myInfo.Money < coin) {
            MyUIToolTip.Show(Flag.coinNotEnough);
            return;
        }

        List<PurchaseModel> ls_pms = new List<PurchaseModel>();
        foreach (var item in ls_mrccartItems) {
            PurchaseModel pm = new PurchaseModel {
                roleId = GlobalController.rolePlayerInfo.RoleID,
                bigCategory = item.mcm.BigCategroy,
                category = item.mcm.Categroy,
                merId = item.mcm.Id,
                numberOrIndex = item.getDayIndexOrNum()
            };
            ls_pms.Add(pm);
        }
        MSGSend.sendMSGReqPurchase(ls_pms);
        hideMeccartPanel();
    }
}
