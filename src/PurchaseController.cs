/*
 * Shows a purchase panel for one merchandise config: init fills the cart item, picks the currency
 * icon and sets the price label. purchase checks that the player can afford the shown amount,
 * sends one purchase request built from the config and the item's day index or number, and hides
 * the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseController : MonoBehaviour {
    public UIPanel purchasePanel;
    public UISprite sprite_diamondOrCoin;
    public UILabel label_diamonOrCoin;
    public MeccartItem meccartItem;
    MerchaniseConfigModel mcm;
    int diamondOrCoin;
    public void init(MerchaniseConfigModel mcm) {
        this.mcm = mcm;
        meccartItem.init(mcm, true);
        // A lowercased price type equal to the RMB type shows the diamond icon; any other type
        // shows the coin icon.
        sprite_diamondOrCoin.spriteName = mcm.MPriceType.ToLower() == Flag.rmbPriceType ? Flag.zuanshiName : Flag.coinName;
        diamondOrCoin = 0;
        initPrice();
    }

    //初始化价格
    public void initPrice() {
        // Only the RMB and coin price types read the cart item's current price; any other type
        // leaves the amount at 0.
        if (mcm.MPriceType.ToLower() == Flag.rmbPriceType) {
            diamondOrCoin = meccartItem.getCurPrice();
        }
        if (mcm.MPriceType.ToLower() == Flag.coinPriceType) {
            diamondOrCoin = meccartItem.getCurPrice();
        }
        label_diamonOrCoin.text = diamondOrCoin + string.Empty;
    }
    //显示购买面板
    public void showPurchasePanel() {
        purchasePanel.gameObject.SetActive(true);
    }
    //隐藏购买面板
    public void hidePurchasePanel() {
        purchasePanel.gameObject.SetActive(false);
    }
    //购买
    public void purchase() {
        //计算价格是否够用
        if (!Utils.isEnoughCoinOrDiamondM(mcm, diamondOrCoin)) {//hint err
            MyUIToolTip.Show(Flag.notEnoughCoinOrDiamond);
            return;
        }
        PurchaseModel pm = new PurchaseModel();
        pm.roleId = GlobalController.rolePlayerInfo.RoleID;
        pm.bigCategory = mcm.BigCategroy;
        pm.category = mcm.Categroy;
        pm.merId = mcm.Id;
        pm.numberOrIndex = meccartItem.getDayIndexOrNum();

        List<PurchaseModel> ls_pm = new List<PurchaseModel>();
        ls_pm.Add(pm);
        MSGSend.sendMSGReqPurchase(ls_pm);
        hidePurchasePanel();
    }
}
