/*
 * Runs the shop screen. Awake registers a handler for purchase responses and a listener for money
 * changes, then fills every tab from the config tables. When a purchase succeeds, the handler
 * deducts the currency once and walks the purchased items. Each item goes into the matching
 * content package, gets a Content record, and refreshes its tab's pay mode; props go to the prop
 * cards instead, and every item is then taken out of the cart. showShopController and
 * hideShopController swap between the shop panel and the room UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class ShopController : MonoBehaviour
{
    public PayController payController;

    //内容列表
    public List<ContentItemsController> ls_dic;
    /// <summary>
    /// mic, sic and petic are the single motion, sound and pet tabs that init and purchases route
    /// to. pic and otherPic are filled with prop cards whose Categroy equals their own category.
    /// </summary>
    public ContentItemsController mic;
    public ContentItemsController sic;
    public ContentItemsController petic;
    public ContentItemsController pic;
    public ContentItemsController otherPic;

    public PreviewController pc;

    /// <summary>
    /// Shown or hidden as a group by showShopController and hideShopController.
    /// </summary>
    public UIPanel shopPanel;
    public UIPanel roomPanel;
    public UIPanel functionPanel;

    public UIWidget inroombgWidget;
    public UIButton btn_leaveRoom;
    public PlayerInfoItem playerInfoItem;

    public DmsMsgBox dmsMsgBox;

    //商品详情面板相关
    public MeccartItemsController meccartItemsController;
    //每个商品条目
    public Dictionary<string, MerchandiseItem> dic_allMerchandise = new Dictionary<string, MerchandiseItem>();

    /// <summary>
    /// Its dress, motion, sound and pet packages receive purchased items and answer isExistContent.
    /// </summary>
    public ContentController contentController;
    /// <summary>
    /// Receives purchased props along with their counts.
    /// </summary>
    public MyPropCardsController mpcc;

    /// <summary>
    /// Rewritten by intMoney from GlobalController.myInfo on init and on every money change.
    /// </summary>
    public UILabel label_diamond;
    public UILabel label_coin;

    void Awake()
    {
        // Both registrations are undone in OnDestroy. init runs before payController.init, so the
        // tabs are already filled when the pay controller starts.
        NetManager.getInstance().registMsg(TcpLabCommon.MSGType.MSGResPurchase, onMSGResPurchase);
        GlobalController.instance.moneyChangedEvent += instance_moneyChangedEvent;

        init();
        payController.init();
    }
    #region 公有方法

    /// <summary>
    /// 添加商品页面
    /// </summary>
    /// <param name="merchandiseItem"></param>
    public void addMerchandise(MerchandiseItem merchandiseItem)
    {
        // Assigning through the indexer replaces any earlier item with the same config Id instead
        // of throwing, so the last item added for an Id wins.
        dic_allMerchandise[merchandiseItem.mcm.Id] = merchandiseItem;
    }

    /// <summary>
    /// 根据商品id获取商品页面
    /// </summary>
    /// <param name="merId"></param>
    /// <returns></returns>
    public MerchandiseItem getMerchandiseItem(string merId)
    {
        // The Dictionary indexer throws KeyNotFoundException if no item was added for merId
        // through addMerchandise.
        return dic_allMerchandise[merId];
    }

    /// <summary>
    /// 刷新Shop的衣服标签（礼券状态）
    /// </summary>
    /// <param name="ls_content"></param>
    public void updateDressContentItems(List<Content> ls_content)
    {
        // With a null list, each dress tab receives the null list through the List overload of
        // updatePayMode, skipping the per-category lookup below.
        if (ls_content == null)
        {
            foreach (ContentItemsController item in ls_dic)
            {
                item.updatePayMode(ls_content);
            }
            return;
        }

        foreach (ContentItemsController item in ls_dic)
        {
            // Each tab takes the first Content whose DetailCategory equals its category, or null
            // if there is none. For example, a list covering two categories shown across three
            // tabs leaves the third tab with null.
            Content content = ls_content.Where(item2 => item2.DetailCategory == item.category).FirstOrDefault();
            item.updatePayMode(content);
        }
    }

    /// <summary>
    /// 刷新Shop的动作标签（礼券状态）
    /// </summary>
    /// <param name="ls_content"></param>
    public void updateMotionContentItems(List<Content> ls_content)
    {
        // The motion tab receives the whole list unfiltered, as do the sound and pet tabs in the
        // methods below.
        mic.updatePayMode(ls_content);
    }

    /// <summary>
    /// 刷新Shop的声音标签（礼券状态）
    /// </summary>
    /// <param name="ls_content"></param>
    public void updateSoundContentItems(List<Content> ls_content)
    {
        sic.updatePayMode(ls_content);
    }

    /// <summary>
    /// 刷新Shop的宠物标签（礼券状态）
    /// </summary>
    /// <param name="ls_content"></param>
    public void updatePetContentItems(List<Content> ls_content)
    {
        petic.updatePayMode(ls_content);
    }

    #endregion

    #region 私有方法

    void OnDestroy()
    {
        // Unregistering keeps a destroyed shop from being called on later purchase responses or
        // money changes.
        NetManager.getInstance().unRegistMsg(TcpLabCommon.MSGType.MSGResPurchase);
        GlobalController.instance.moneyChangedEvent -= instance_moneyChangedEvent;
    }

    void instance_moneyChangedEvent(object sender, System.EventArgs e)
    {
        // Any money change refreshes both labels.
        intMoney();
    }
    /// <summary>
    /// 购买成功后服务器返回信息
    /// </summary>
    /// <param name="obj"></param>
    void onMSGResPurchase(object obj)
    {
        // The payload is cast to MemoryStream, so any other object type throws
        // InvalidCastException. The using block disposes the stream once the handler finishes.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResPurchase response = ProtoBuf.Serializer.Deserialize<MSGResPurchase>(ms);
            // Only the "SUCCESS" flag changes any state; every other response is only logged
            // below.
            if (response.msgFlag == "SUCCESS")
            {
                MyUIToolTip.Show(Flag.purchaseSuccess);

                // The total in minusCoinAndDiamond is deducted once for the whole response, not
                // per item.
                GlobalController.instance.minusCoin(response.minusCoinAndDiamond);

                foreach (PurchaseModel purchaseModel in response.ls_purchase)
                {
                    //衣服 装扮 每一个purchase的merId ~  装扮是服饰Id    动作是动作Id    声音是声音Id    宠物是宠物Id    道具是道具名
                    MerchaniseConfigModel mcm = Utils.getMCMbyCatAndId(purchaseModel.roleId, purchaseModel.bigCategory, purchaseModel.category, purchaseModel.merId);

                    // Big categories not listed here skip straight to the cart removal after the
                    // switch.
                    switch (mcm.BigCategroy)
                    {
                        #region 衣服 装扮 每一个purchase的merId ~  装扮是服饰Id    动作是动作Id    声音是声音Id    宠物是宠物Id    道具是道具名
                        case "装扮":
                            {
                                contentController.dressPackage.addItem(mcm, false);
                                // numberOrIndex becomes part of the new Content record, and that
                                // record is passed on to the tab.
                                Content content = Utils.addContent(mcm, purchaseModel.numberOrIndex);
                                // Takes the first dress tab whose category equals the item's
                                // Categroy.
                                ContentItemsController cic = ls_dic.Where(item2 => item2.category == mcm.Categroy).FirstOrDefault();
                                cic.updatePayMode(mcm.Id, content);//内容库的数据直接就更新
                                break;
                            }
                        case "动作":
                            {
                                contentController.motionPackage.addItem(mcm, false);
                                Content content = Utils.addContent(mcm, purchaseModel.numberOrIndex);
                                mic.updatePayMode(mcm.Id, content);
                                break;
                            }
                        case "声音":
                            {
                                contentController.soundPackage.addItem(mcm, false);
                                Content content = Utils.addContent(mcm, purchaseModel.numberOrIndex);
                                sic.updatePayMode(mcm.Id, content);
                                break;
                            }
                        case "宠物":
                            {
                                contentController.petPackage.addItem(mcm, false);
                                Content content = Utils.addContent(mcm, purchaseModel.numberOrIndex);
                                petic.updatePayMode(mcm.Id, content);
                                break;
                            }
                        case "道具":
                            {
                                //有coin的数据
                                if (purchaseModel.merId == "coin")
                                {
                                    // This break only leaves the switch, so coin entries still
                                    // reach the cart removal below.
                                    break;
                                }
                                /////////////商店界面没有key为道具的ContentItemsController，所以不需要进行更新UI
                                Utils.addProp(purchaseModel.merId, purchaseModel.numberOrIndex);
                                // The same count goes to the prop store through Utils.addProp and
                                // then to the prop cards view.
                                mpcc.addItem(purchaseModel.merId, purchaseModel.numberOrIndex, true);//如果这个数据不存在先用=传过去//如果存在就加上去
                                break;
                            }
                        #endregion
                    }

                    ////去掉购物车里的物品//
                    meccartItemsController.removeItem(mcm);
                }
            }
            // Logged for successful and failed responses alike.
            Debug.Log(response.msgFlag);
        }
    }

    void intMoney()
    {
        // Appending string.Empty turns the numeric balances into label text.
        label_diamond.text = GlobalController.myInfo.Diamond + string.Empty;
        label_coin.text = GlobalController.myInfo.Money + string.Empty;
    }

    /// <summary>
    /// 初始化商店
    /// </summary>
    void init()
    {
        // The money labels are set first, then each tab is filled from its config table.
        intMoney();
        initDress();
        initMotion();
        initSound();
        initProp();
        initOtherProp();
        initPet();
    }

    void initDress()
    {
        // Only items whose lowercased MPriceType equals Flag.rmbPriceType or Flag.coinPriceType
        // are kept. This filtered list is shared, and each dress tab gets the subset whose
        // Categroy matches its category.
        List<DressConfigModel> ls_dcm = Utils.dressConfigs.DressConfigModels.Where(item => item.MPriceType.ToLower() == Flag.rmbPriceType || item.MPriceType.ToLower() == Flag.coinPriceType).ToList();
        foreach (ContentItemsController item in ls_dic)
        {
            //衣服type==类型的
            List<MerchaniseConfigModel> ls_dcm2 = ls_dcm.Where(item2 => item2.Categroy == item.category).Select(item2 => (MerchaniseConfigModel)item2).ToList();
            item.init(ls_dcm2);
        }
    }

    void initMotion()
    {
        // Motion, sound and pet use the same price-type filter, each feeding its single tab.
        List<MerchaniseConfigModel> ls_dcm = Utils.motionConfigs.MotionConfigModels.Where(item => item.MPriceType.ToLower() == Flag.rmbPriceType || item.MPriceType.ToLower() == Flag.coinPriceType).Select(item => (MerchaniseConfigModel)item).ToList();
        mic.init(ls_dcm);
    }

    void initSound()
    {
        List<MerchaniseConfigModel> ls_scm = Utils.soundConfigs.SoundConfigModels.Where(item => item.MPriceType.ToLower() == Flag.rmbPriceType || item.MPriceType.ToLower() == Flag.coinPriceType).Select(item => (MerchaniseConfigModel)item).ToList();
        sic.init(ls_scm);
    }

    void initPet()
    {
        List<MerchaniseConfigModel> ls_pm = Utils.petConfigs.PetConfigModels.Where(item => item.MPriceType.ToLower() == Flag.rmbPriceType || item.MPriceType.ToLower() == Flag.coinPriceType).Select(item => (MerchaniseConfigModel)item).ToList();
        petic.init(ls_pm);
    }

    void initProp()
    {
        // Prop cards are filtered by category only, with no price-type check.
        List<MerchaniseConfigModel> ls_controlProp = Utils.propCardConfigs.PropCardConfigModels.Where(item => item.Categroy == pic.category).Select(item => (MerchaniseConfigModel)item).ToList();
        pic.init(ls_controlProp);
    }

    void initOtherProp()
    {
        List<MerchaniseConfigModel> ls_controlProp = Utils.propCardConfigs.PropCardConfigModels.Where(item => item.Categroy == otherPic.category).Select(item => (MerchaniseConfigModel)item).ToList();
        otherPic.init(ls_controlProp);
    }

    public void showShopController()
    {
        // Opening the shop hides the room, the function panel and the leave button, and makes the
        // room background transparent.
        shopPanel.gameObject.SetActive(true);
        btn_leaveRoom.gameObject.SetActive(false);
        roomPanel.gameObject.SetActive(false);
        functionPanel.gameObject.SetActive(false);
        inroombgWidget.alpha = 0f;

    }

    public void hideShopController()
    {
        shopPanel.gameObject.SetActive(false);
        btn_leaveRoom.gameObject.SetActive(true);
        roomPanel.gameObject.SetActive(true);
        functionPanel.gameObject.SetActive(true);
        inroombgWidget.alpha = 1f;
        // Only hiding re-initializes the player info item; showing does not.
        playerInfoItem.reInitMyself();
    }

    /// <summary>
    /// 判断内容库中是否存在某个内容
    /// </summary>
    /// <param name="mcm"></param>
    /// <returns></returns>
    public bool isExistContent(MerchaniseConfigModel mcm)
    {
        // Only the dress, motion and sound packages are checked. Any other big category, including
        // 道具, returns false.
        switch (mcm.BigCategroy)
        {
            case "装扮":
                {
                    return contentController.dressPackage.isExist(mcm);
                }
            case "动作":
                {
                    return contentController.motionPackage.isExist(mcm);
                }
            case "声音":
                {
                    return contentController.soundPackage.isExist(mcm);
                }
            case "道具":
                {
                    break;
                }
        }
        return false;
    }


    #endregion

    #region 公有变量

    /// <summary>
    /// The comments give the ownership state of a merchandise item: not yet checked, owned with no
    /// payment needed, trial, or permanent.
    /// </summary>
    public enum MerchadisePayMode
    {
        None,               //还没判断
        NoPay,              //已拥有（试用过期或者零天），不需要付费
        Temporary,          //试用
        Always,             //可以永久使用
    }
    #endregion

}
