/*
 * Shows one cart row bound to a merchandise config through init. For PropCardConfigModel rows the
 * plus and minus buttons change a quantity, and the price is the quantity times Prices[0]. For
 * other rows they step index through the Days options, each priced by Prices[index]. After every
 * change, reset rewrites the labels and asks the owner to recompute totals: PurchaseController
 * when the row was created with purchase=true, otherwise the MeccartItemsController on the UI
 * root.
 */
using UnityEngine;

public class MeccartItem : MonoBehaviour {
    public MerchaniseConfigModel mcm;
    public UISprite sprite_merchandise;
    public UISprite sprite_diamondOrCoin;
    public UILabel label_name;
    public UILabel label_price;
    public UILabel label_daysOrNum;
    public int index;
    public int number=1;
    private bool purchase;
    private PurchaseController purchaseController;
    public PurchaseController PurchaseController {
        get {
            if (purchaseController==null) {
                purchaseController=sprite_merchandise.root.GetComponentInParent<PurchaseController>();
            }
            return purchaseController;
        }
    }
    private MeccartItemsController mic;
    public MeccartItemsController Mic {
        get {
            if (mic==null) {
                mic=GameObject.FindGameObjectWithTag(Tags.UIRootName).GetComponent<MeccartItemsController>();
            }
            return mic;
        }
    }

    public void operateAdd() {
        if(mcm  is PropCardConfigModel) {
            number++;
            reset();
            return;
        }
        // Caps index at Days.Length-1 so that Days[index] stays in range.
        if (index >= getMaxIndex()) {
            return;
        }
        index++;
        reset();
    }
    public void operateMinus() {
        if (mcm is PropCardConfigModel) {
            // A prop card quantity never goes below 1.
            if (number<=1) {return;}
            number--;
            reset();
            return;
        }
        if (index <= 0) {
            return;
        }
        index--;
        reset();
    }
    public void remove() {
        Mic.removeItem(this);
    }
    /// <summary>
    /// Must run after number or index changes, or the labels and the owner's totals show stale
    /// prices.
    /// </summary>
    private void reset() {
        label_price.text = getPrice(index) + string.Empty;
        label_daysOrNum.text = getDaysOrNum(index);
        if (purchase) {
            PurchaseController.initPrice();
        }else {
            Mic.init();
        }

    }

    public void init(MerchaniseConfigModel mcm, bool purchase=false) {
        this.purchase=purchase;
        this.mcm=mcm;
        this.sprite_merchandise.atlas = Utils.getShopAtlas(mcm);
        this.sprite_merchandise.spriteName = Utils.getThumbName(mcm);
        this.sprite_diamondOrCoin.spriteName = mcm.MPriceType.ToLower() == Flag.rmbPriceType ? Flag.zuanshiName : Flag.coinName;
        this.label_name.text = mcm.Name;
        // Resets the quantity and day option, so a reused row starts at the first option.
        number=1;
        index=0;
        label_price.text=getPrice(index)+string.Empty;
        label_daysOrNum.text=getDaysOrNum(index);
    }
    public int getCurPrice() {
        return getPrice(index);
    }
    /// <summary>
    /// Prop cards ignore the index argument; for example, number 3 with Prices[0] 20 gives 60.
    /// </summary>
    private int getPrice(int index) {
        if (mcm is PropCardConfigModel) {
            return number*mcm.Prices[0];
            
        }else {
            return mcm.Prices[index];
        }
    }
    public string getPriceType() {
        return mcm.MPriceType;
    }
    /// <summary>
    /// Gives the value sent as numberOrIndex in a purchase: the quantity for prop cards, otherwise
    /// the chosen day option.
    /// </summary>
    public int getDayIndexOrNum() {
        if (mcm is PropCardConfigModel) {
            return number;
        }
        return index;
    }
    private string getDaysOrNum(int index) {
        if (mcm is PropCardConfigModel) {
            
            return number+string.Empty;
        }
        return Utils.getFormatDay(mcm.Days[index]);
        
    }
    private int getMaxIndex() {
        return   mcm.Days.Length-1;
    }
}
