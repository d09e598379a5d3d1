/*
 * Displays one purchase option's price and diamond count, and on click asks the parent
 * PayController to buy that option's id.
 */
using UnityEngine;

public class PayItem : MonoBehaviour {

    public string id;
    public UILabel label_price;
    public UILabel label_diamondNum;
    public PayConfigModel payConfigModel;

    private PayController mPayController;
    public PayController MPayController
    {
        get
        {
            if (mPayController == null)
            {
                mPayController = GetComponentInParent<PayController>();
            }
            return mPayController;
        }
    }

    public void init(PayConfigModel payConfigModel)
    {
        this.payConfigModel = payConfigModel;
        // A zero price shows an empty price label instead of 0.
        if (payConfigModel.Price == 0f)
        {
            label_price.text = string.Empty;
        }
        else
        {
            label_price.text =payConfigModel.Price+ string.Empty;
        }
        label_diamondNum.text = payConfigModel.DiamondNum + string.Empty;

    }

    void OnClick()
    {
        // Clicks before init has supplied a config are ignored.
        if (payConfigModel != null)
        {
            MPayController.buy(payConfigModel.Id);
        }
    }
}
