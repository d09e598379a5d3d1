/*
 * Connects the game to native in-app purchase functions that are linked into the app itself
 * ("__Internal"). buyProduct initializes the native manager once and checks that products are
 * available. It then starts a purchase and blocks further buys through disbleBuy while that
 * purchase is pending. The block is lifted either by ProvideContent, which forwards a non-empty
 * result string to the server for verification, or by the timer tick. ShowProductList turns
 * tab-separated product lines into calls to payController.init.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class IAPPay : MonoBehaviour {
    [DllImport("__Internal")]
    private static extern void TestMsg ();
    [DllImport("__Internal")]
    private static extern void TestSendString (string s);
    [DllImport("__Internal")]
    private static extern void TestGetString ();

    [DllImport("__Internal")]
    public static extern void InitIAPManager ();
    [DllImport("__Internal")]
    private static extern bool IsProductAvailable ();
    [DllImport("__Internal")]
    private static extern void RequstProductInfo (string s);
    [DllImport("__Internal")]
    private static extern void BuyProduct (string s);
    // 商品列表
    public List<string> productInfo = new List<string>();
    public PayController payController;
    public List<PayItem> ls_PayItem;

    private bool disbleBuy;
    public TimerUtils timer;
    private bool hasInit;


    // ios给U3D传值
    private void IOSToU(string s) {
        Debug.Log("[MsgFrom ios]" + s);
    }

    public void requestProductInfo(string s) {
        RequstProductInfo(s);
    }

    /// <summary>
    /// Each line is appended to productInfo and must have at least two tab-separated fields: the
    /// last is the item id and the one before it is the diamond count, which stays 0 if it is not
    /// an integer. For example "x\t60\tgem60" gives id gem60 and 60 diamonds.
    /// </summary>
    private void ShowProductList(string s) {
        Debug.Log("s   " + s);
        productInfo.Add(s);
        string[] ss = s.Split('\t');
        string itemId = ss[ss.Length - 1];
        int diamond = 0;
        int.TryParse(ss[ss.Length - 2], out diamond);
        payController.init(itemId, diamond);

    }

    private void ProvideContent(string s)
    {
        timer.StopTimer();
        disbleBuy = false;
        Debug.Log("ProvideContent   " + s);
        // An empty result still stops the timer and re-enables buying, but sends no verification
        // request.
        if (!string.IsNullOrEmpty(s))
        {
            MSGSend.sendMSGReqVerifyPaySuccess(s);
        }
    }

    void Start()
    {
        // If ProvideContent never arrives, timer_tick clears disbleBuy so buyProduct works again.
        timer.F_TriggerTime = 15;
        timer.tick += timer_tick;
    }

    void timer_tick()
    {
        disbleBuy = false;
    }
    public void buyProduct(string id)
    {
        if (!hasInit)
        {
            InitIAPManager();
            hasInit = true;
        }

        // Returns silently when products are unavailable or a purchase is still pending.
        if (!IsProductAvailable())
        {
            return;
        }
        if (disbleBuy)
        {
            return;
        }
        BuyProduct(id);
        disbleBuy = true;
        timer.StartTimer();
    }
}
