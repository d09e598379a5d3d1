/*
 * Shows a shop tile for one merchandise config. init fills the sprites and labels, registers the
 * tile with the ShopController on the UI root, and shows the "new" badge when
 * GameConfig.getLeftDay of the shelves time is between 0 and Flag.newDay. Setting PayMode restyles
 * the pay button: NoPay and Temporary keep it enabled with different sprites, and Always disables
 * it as already bought. updatePayMode chooses the mode from a Content record. Clicks, cart adds
 * and purchases go to ShopController's message box, preview or cart, or to PurchaseController.
 */
using UnityEngine;
using System.Linq;

public class MerchandiseItem : MonoBehaviour {
    public enum MerchandiseType {
        None,
        Dress,
        Motion,
        Sound,
        Prop,
        Pet
    }
    public UISprite sprite_merchandise;
    public UISprite sprite_diamondOrCoin;
    public UILabel label_name;
    public UILabel label_number;
    public UIButton btn_pay;
    public UISprite sprite_new;
    private ShopController.MerchadisePayMode payMode;
    public MerchaniseConfigModel mcm;
    private ShopController mshopController;
    private PurchaseController purchaseController;
    private PreviewController pc;
    public string payState;

    public ShopController.MerchadisePayMode PayMode {
        get {
            return payMode;
        }
        set {
            payMode = value;
            // Setting None or an unlisted value leaves the button as it was.
            switch (payMode) {
                case ShopController.MerchadisePayMode.None:
                    break;
                case ShopController.MerchadisePayMode.NoPay:
                    this.toNoPayMode();
                    break;
                case ShopController.MerchadisePayMode.Temporary:
                    this.toTemporaryMode();
                    break;
                case ShopController.MerchadisePayMode.Always:
                    this.toAlwaysMode();
                    break;
                default:
                    break;
            }
        }
    }

    private void toNoPayMode() {
        this.btn_pay.gameObject.SetActive(true);
        btn_pay.isEnabled = true;
        btn_pay.normalSprite =  Flag.purchaseNormalName;
        btn_pay.pressedSprite = Flag.purchasePressName;
    }
    private void toTemporaryMode() {
        this.btn_pay.gameObject.SetActive(true);
        btn_pay.isEnabled = true;
        btn_pay.normalSprite = Flag.temporaryNormalName;
        btn_pay.pressedSprite = Flag.temporaryPressName;
    }
    private void toAlwaysMode() {
        this.btn_pay.gameObject.SetActive(true);
        // Only normalSprite is set here because the button is disabled.
        btn_pay.isEnabled = false;
        btn_pay.normalSprite = Flag.hasPurchaseNormalName;
    }

    public ShopController MshopController {
        get {
            if (mshopController == null) {
                mshopController = sprite_merchandise.root.GetComponent<ShopController>();
            }
            return mshopController;
        }
    }
    public PurchaseController PurchaseController {
        get {
            if (purchaseController == null) {
                purchaseController = sprite_merchandise.root.GetComponentInParent<PurchaseController>();
            }
            return purchaseController;
        }
    }
    public void init(MerchaniseConfigModel mcm) {
        this.mcm = mcm;
        sprite_merchandise.atlas = Utils.getShopAtlas(mcm);
        sprite_merchandise.spriteName = Utils.getThumbName(mcm);
        sprite_diamondOrCoin.spriteName = mcm.MPriceType.ToLower() == Flag.rmbPriceType ? Flag.zuanshiName : Flag.coinName;
        label_name.text = mcm.Name;
        label_number.text=mcm.Prices[0]+string.Empty;
        // Prop cards start as NoPay here; other items keep their mode until updatePayMode sets it.
        if (mcm is PropCardConfigModel) {
            PayMode=ShopController.MerchadisePayMode.NoPay;
        }
        MshopController.addMerchandise(this);
        int delt = GameConfig.getLeftDay(this.mcm.ShelvesTime);
        // For example, delt 2 with newDay 3 shows the badge; any negative value hides it.
        if (delt >= 0 && delt <= Flag.newDay) {
            sprite_new.gameObject.SetActive(true);
        } else {
            sprite_new.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Prop cards open the ShopController message box for this tile, while everything else goes to
    /// preview.
    /// </summary>
    private void OnClick() {
        if (mcm is PropCardConfigModel) {
            MshopController.dmsMsgBox.show(this);
        }else{
            preview();
        }
    }
    public PreviewController Pc {
        get {
            if (pc == null) {
                // Falls back to the ShopController on the UI root when no controller was assigned
                // through the setter.
                pc = Utils.getUIRoot().GetComponent<ShopController>().pc;
            }
            return pc;
        }

        set {
            pc = value;
        }
    }

    public void preview() {
        // Dress models are also registered with the preview controller before the preview is
        // shown.
        if (mcm is DressConfigModel) {
            Pc.addPreMerchandise(this);
        }
        Pc.preview(mcm,true);
    }

    public void addToMeccart() {
        if(PayMode == ShopController.MerchadisePayMode.Always) {
            MyUIToolTip.Show(Flag.hasPurchase);
            return;
        }
        MshopController.meccartItemsController.addToMeccart(mcm, this.sprite_merchandise.gameObject);
    }

    public bool addToMeccatByAuto() {
        // Owned and temporary items are not auto-added, and false tells the caller so; true means
        // the model was handed to the cart.
        if (PayMode == ShopController.MerchadisePayMode.Always || PayMode == ShopController.MerchadisePayMode.Temporary) {
            return false;
        }
        MshopController.meccartItemsController.addToMeccart(mcm, null);
        return true;
    }

    public void updatePayMode(Content content) {
        // No content at all means nothing is owned, so the mode is NoPay.
        if (content == null) {
            PayMode = ShopController.MerchadisePayMode.NoPay;
            return;
        }
        if (content.All.Contains(mcm.Id)) {
            if (!string.IsNullOrEmpty(content.PayState)) {
                string[] csPayState = content.PayState.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in csPayState) {
                    // Matches by substring: with PayState "a1_3,b2_7" and id "b2", the mode
                    // becomes Temporary and payState keeps "b2_7". An owned id with no matching
                    // entry becomes Always.
                    if (item.Contains(mcm.Id)) {
                        PayMode = ShopController.MerchadisePayMode.Temporary;
                        payState=item;
                        return;
                    }
                }
            }
            PayMode=ShopController.MerchadisePayMode.Always;
            
        } else {
            PayMode = ShopController.MerchadisePayMode.NoPay;
            
        }
    }

    public void purchase() {
        // PurchaseController must be given the model before its panel is shown.
        PurchaseController.init(mcm);
        PurchaseController.showPurchasePanel();
        
    }

}
