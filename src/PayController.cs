/*
 * Fills the pay items from the pay configs, can overwrite one item's price, and on iPhone requests
 * store product info and starts purchases through IAPPay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PayController : MonoBehaviour {

    public UIPanel payPanel;
    public List<PayItem> ls_payitems;
    public IAPPay iapPay;
    public void init()
    {
        initPrice();
        foreach (var item in Utils.payConfigs.PayConfigModels)
        {
            // Every configured pay id needs a matching PayItem in ls_payitems. If none matches,
            // FirstOrDefault yields null and the init call throws.
            var payItem = ls_payitems.Where(item2 => item2.id == item.Id).FirstOrDefault();
            payItem.init(item);
        }
    }

    /// <summary>
    /// A zero price or missing pay configs leave everything unchanged. Otherwise the config with
    /// the matching id gets the new price and its item redraws.
    /// </summary>
    public void init(string merId, int price)
    {
        Debug.Log("merId   " + merId + "   price    " + price);
        if (price == 0)
        {
            return;
        }
        if (Utils.payConfigs == null)
        {
            return;
        }
        foreach (var item in Utils.payConfigs.PayConfigModels)
        {
            if (merId == item.Id)
            {
                item.Price = price;
                var payItem = ls_payitems.Where(item2 => item2.id == item.Id).FirstOrDefault();
                payItem.init(item);
            }
        }
    }

    /// <summary>
    /// Runs on iPhone only, and once per run because Flag.hasInitPrice guards it. It requests
    /// product info for all item ids joined by tabs: ids a, b, c give a\tb\tc, with no trailing
    /// tab.
    /// </summary>
    public void initPrice()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Flag.hasInitPrice)
            {
                return;
            }
            Flag.hasInitPrice = true;
            var productId = string.Empty;
            for (int i = 0; i < ls_payitems.Count; i++)
            {
                productId += ls_payitems[i].id;
                if (i == ls_payitems.Count - 1)
                {
                    break;
                }
                productId += "\t";
            }
            iapPay.requestProductInfo(productId);
        }
    }

    public void showPayPanel()
    {
        payPanel.gameObject.SetActive(true);
    }

    public void hidePayPanel()
    {
        payPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Purchases go through IAP only on iPhone. On other platforms the call does nothing.
    /// </summary>
    public void buy(string id)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            iapPay.enabled = true;
            iapPay.buyProduct(id);
        }
    }
}
