/*
 * Drives a popup detail box for shop, package and in-use items. A show overload fills the labels
 * and buttons from a config model and places the box near the mouse, and the button handlers then
 * act on the item that was last shown. Each overload stores a different item (merchandise, package
 * or used), which load, operateUse, unload and purchase read later. Using, unloading and loading
 * update role state in GlobalController, record the change through Utils, send a request through
 * MSGSend and hide the box together with its shadow.
 */
using System.Collections.Generic;
using UnityEngine;

public class DmsMsgBox : MonoBehaviour {
    public Vector2 offset = new Vector2(0.55f, -0.38f);
    public Vector2 ClampOffsetX = new Vector2(-0.8f, 0.8f);
    public Vector2 ClampOffsetY = new Vector2(-0.2f, 1f);

    public UILabel label_name;
    public UILabel label_category;
    public UILabel label_describe;
    public UILabel label_payState;
    public UILabel label_target;
    public UILabel label_range;

    public Vector3 label_descirbePos;
    public Vector3 label_descirbePosProp;

    public PreviewController pc;
    public PlayerInfoItem pii;

    private MerchandiseItem.MerchandiseType mType;

    public UIButton btn_preview, btn_use, btn_purchaseOrRenewal, btn_addToMecart;
    public UITexture texture_shadow;
    public MerchaniseConfigModel mcm;
    private UsedItem usedItem;
    private PackageItem packageItem;
    private MerchandiseItem merchandiseItem;

    private Transform mTrans;
    public MyGenerateRole dressMyGenerateRole;
    public MyGenerateRole shopMyGenerateRole;
    public MyGenerateRole hallMyGenerateRole;

    public Transform MTrans
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    /// <summary>
    /// Resolved once from the camera that renders this object's layer; setPos uses it to convert
    /// viewport coordinates.
    /// </summary>
    private Camera uiCamera;
    public Camera UiCamera
    {
        get
        {
            if (uiCamera == null)
            {
                uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
            }
            return uiCamera;
        }
    }

    private UIWidget widget;
    public UIWidget Widget
    {
        get
        {
            if (widget == null)
            {
                widget = GetComponent<UIWidget>();
            }
            return widget;
        }
    }

    /// <summary>
    /// Taken from the ShopController on the widget's root. show uses it to look up the live shop
    /// entry for a config id.
    /// </summary>
    private ShopController mshopController;
    public ShopController MshopController
    {
        get
        {
            if (mshopController == null)
            {
                mshopController = Widget.root.GetComponent<ShopController>();
            }
            return mshopController;
        }
    }

    public void show(MerchandiseItem merchandiseItem)
    {
        this.merchandiseItem = merchandiseItem;
        show(merchandiseItem.mcm);
    }

    /// <summary>
    /// Even when reached through show(MerchandiseItem), merchandiseItem is reassigned here from the
    /// shop controller's entry for mcm.Id. That entry is what the later preview, purchase and cart
    /// calls act on.
    /// </summary>
    public void show(MerchaniseConfigModel mcm)
    {
        this.mcm = mcm;
        setPos();
        label_name.text = mcm.Name;
        label_category.text = Utils.getFormatCategory(mcm.Categroy);
        label_describe.text = Utils.getFormatDes(mcm.Description);
        gameObject.SetActive(true);
        texture_shadow.gameObject.SetActive(true);
        merchandiseItem = MshopController.getMerchandiseItem(mcm.Id);
        // Pay mode sets the state label and the purchase and cart buttons. Always disables both
        // buttons, while NoPay and Temporary enable them. Temporary also turns payState into a
        // count of remaining days. None changes nothing, so the label and buttons keep whatever
        // the previously shown item set.
        switch (merchandiseItem.PayMode)
        {
            case ShopController.MerchadisePayMode.Always:
                label_payState.text = Utils.getFormatPayState(0, true, false);
                btn_purchaseOrRenewal.isEnabled = false;
                if (btn_addToMecart != null)
                {
                    btn_addToMecart.isEnabled = false;
                }
                break;
            case ShopController.MerchadisePayMode.None:
                break;
            case ShopController.MerchadisePayMode.NoPay:
                label_payState.text = Utils.getFormatPayState(0, false, true);
                btn_purchaseOrRenewal.isEnabled = true;
                if (btn_addToMecart != null)
                {
                    btn_addToMecart.isEnabled = true;
                }
                break;
            case ShopController.MerchadisePayMode.Temporary:
                int leftday = GameConfig.getLeftDayByPayState(merchandiseItem.payState);
                label_payState.text = Utils.getFormatPayState(leftday, false, false);
                btn_purchaseOrRenewal.isEnabled = true;
                if (btn_addToMecart != null)
                {
                    btn_addToMecart.isEnabled = true;
                }
                break;
        }

        // Prop cards show target and range, move the description to the prop layout and cannot be
        // previewed. Other items clear those labels and restore the default description position.
        if (mcm is PropCardConfigModel)
        {
            PropCardConfigModel pccm = mcm as PropCardConfigModel;
            label_target.text = Utils.getFormatTarget(pccm.MTargetType);
            label_range.text = Utils.getFormatRange(pccm.Range);
            label_describe.transform.localPosition = label_descirbePosProp;
            if (btn_preview != null)
            {
                btn_preview.isEnabled = false;
            }
        }
        else
        {
            if (label_target != null)
            {
                label_target.text = string.Empty;
            }
            if (label_range != null)
            {
                label_range.text = string.Empty;
            }
            if (label_describe != null)
            {
                label_describe.transform.localPosition = label_descirbePos;
            }
            if (btn_preview != null)
            {
                btn_preview.isEnabled = true;
            }
        }
    }

    public void show(PackageItem packageItem)
    {
        this.packageItem = packageItem;
        show(packageItem.mcm);
    }

    public void show(UsedItem usedItem)
    {
        this.usedItem = usedItem;
        show(usedItem.configModel);
        btn_use.GetComponentInChildren<UILabel>().text = !usedItem.Used ? Flag.useName : Flag.unuseName;
    }

    /// <summary>
    /// Places the box at the mouse and clamps it so its size fits inside the screen. Example: a
    /// 1920×1080 screen with orthographicSize 1 and parent lossy scale 1/540 gives realOrtho 540
    /// and appSize 1. A 400×300 widget is then 0.208×0.278 of the screen. A mouse at x 1800
    /// (0.9375) is pulled back to 0.792, and a mouse at y 100 (0.093) is raised to 0.278.
    /// </summary>
    void setPos()
    {
        Vector3 pos = Input.mousePosition;
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);

        float realOrtho = UiCamera.orthographicSize / MTrans.parent.lossyScale.y;
        float appSize = Screen.height * 0.5f / realOrtho;
        Vector2 percent = new Vector2((appSize * Widget.width) / Screen.width, (appSize * Widget.height) / Screen.height);
        pos.x = Mathf.Min(pos.x, 1f - percent.x);
        pos.y = Mathf.Max(pos.y, percent.y);

        MTrans.position = UiCamera.ViewportToWorldPoint(pos);

        // Rounds the local position to whole units and zeroes z, keeping the box on integer
        // coordinates in its parent's plane.
        pos = MTrans.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = 0;
        MTrans.localPosition = pos;
    }

    public void hide()
    {
        gameObject.SetActive(false);
        texture_shadow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles the shown used item between in use and not in use, and does nothing until
    /// show(UsedItem) or load has set usedItem. The config type picks the category strings sent to
    /// the server. Dress, pet, and walk or idle motions also get their rolePlayerInfo value
    /// rewritten through GameConfig.useDress with the new state. Sound items change only the
    /// category strings and the recorded and sent state.
    /// </summary>
    public void operateUse()
    {
        if (usedItem == null)
        {
            return;
        }
        string category = string.Empty;
        string detailCategory = string.Empty;
        if (mcm is DressConfigModel)
        {
            category = "装扮";
            detailCategory = Utils.getMyDressCategoryById(mcm.Id);
            // Role state is updated before the removal branch below runs, so rebuilding the role
            // from CurrentDress there already leaves this item out.
            GlobalController.rolePlayerInfo.CurrentDress
             = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentDress, mcm.Id, !usedItem.Used);
        }

        if (mcm is PetConfigModel)
        {
            category = "宠物";
            detailCategory = "宠物";
            GlobalController.rolePlayerInfo.CurrentPet
             = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentPet, mcm.Id, !usedItem.Used);
        }

        if (mcm is MotionConfigModel)
        {
            category = "动作";
            detailCategory = Utils.getMotionCategoryById(mcm.Id);
            if (detailCategory == "行走动作")
            {
                GlobalController.rolePlayerInfo.CurrentWalkMotion
                 = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentWalkMotion, mcm.Id, !usedItem.Used);
            }
            if (detailCategory == "空闲动作")
            {
                GlobalController.rolePlayerInfo.CurrentIdleMotion
                 = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentIdleMotion, mcm.Id, !usedItem.Used);
            }
        }
        if (mcm is SoundConfigModel)
        {
            category = "声音";
            detailCategory = Utils.getSoundCategoryById(mcm.Id);
        }
        // Going into use previews the item, and for dress lets the use list replace other content
        // of the same kind. Leaving use clears the background, rebuilds the role's dress, or
        // removes the pet.
        if (!usedItem.Used)
        {
            preview();
            if (category == "装扮")
            {
                usedItem.getUseContentController().replaceSameContent(mcm as DressConfigModel);
            }
        }
        else
        {
            if (category == "装扮")
            {
                if (mcm.DetailCategroy == Flag.backgroundCategory)
                {
                    pc.initBg(null);
                }
                else
                {
                    Dictionary<string, string> dic = Utils.getDress(GlobalController.rolePlayerInfo.CurrentDress);
                    pc.mgRole.ChangeMyTotalElement(GlobalController.rolePlayerInfo.RoleID, dic);
                }
            }
            if (category == "宠物")
            {
                pc.removePet();
            }
        }
        // The local record and the server request both use the new state, so the flag is flipped
        // only after them.
        Utils.setUseContent(GlobalController.rolePlayerInfo.RoleID, usedItem.configModel, !usedItem.Used);
        MSGSend.sendMSGReqUseContent(category, detailCategory, mcm.Id, !usedItem.Used);
        usedItem.Used = !usedItem.Used;
        hide();
    }

    /// <summary>
    /// An item that is in use is first taken out of use through operateUse, which sends its own use
    /// request. Only then is the unload recorded with Utils and sent with false.
    /// </summary>
    public void unload()
    {
        string category = string.Empty;
        string detailCategory = string.Empty;
        if (mcm is DressConfigModel)
        {
            category = "装扮";
            detailCategory = Utils.getMyDressCategoryById(mcm.Id);
        }
        if (mcm is MotionConfigModel)
        {
            category = "动作";
            detailCategory = Utils.getMotionCategoryById(mcm.Id);
        }
        if (mcm is SoundConfigModel)
        {
            category = "声音";
            detailCategory = Utils.getSoundCategoryById(mcm.Id);
        }
        if (mcm is PetConfigModel)
        {
            category = "宠物";
            detailCategory = "宠物";
        }
        // 取消使用
        if (usedItem.Used)
        {
            operateUse();
        }
        Utils.setEquipContent(GlobalController.rolePlayerInfo.RoleID, mcm, false);
        MSGSend.sendMSGReqUnLoadContent(category, detailCategory, mcm.Id, false);
        usedItem.unload();
        hide();
    }

    public void load()
    {
        string category = string.Empty;
        string detailCategory = string.Empty;
        if (mcm is DressConfigModel)
        {
            category = "装扮";
            detailCategory = Utils.getMyDressCategoryById(mcm.Id);
        }
        if (mcm is MotionConfigModel)
        {
            category = "动作";
            detailCategory = Utils.getMotionCategoryById(mcm.Id);
        }
        if (mcm is SoundConfigModel)
        {
            category = "声音";
            detailCategory = Utils.getSoundCategoryById(mcm.Id);
        }
        if (mcm is PetConfigModel)
        {
            category = "宠物";
            detailCategory = "宠物";
        }

        // packageItem.load returns the resulting used item. When it is null, nothing is recorded
        // or sent, but the box still hides. The request reuses the unload message, with true.
        usedItem = packageItem.load();
        if (usedItem != null)
        {
            Utils.setEquipContent(GlobalController.rolePlayerInfo.RoleID, mcm, true);
            MSGSend.sendMSGReqUnLoadContent(category, detailCategory, mcm.Id, true);
        }
        hide();
    }

    /// <summary>
    /// Dress items are added to the preview controller through the merchandise entry stored by
    /// show, before the preview runs.
    /// </summary>
    public void preview()
    {
        if (mcm is DressConfigModel)
        {
            pc.addPreMerchandise(merchandiseItem);
        }
        pc.preview(mcm,false);
        hide();
    }

    /// <summary>
    /// operateUse relies on the usedItem that load just set. If load produced none, operateUse
    /// returns without changes.
    /// </summary>
    public void loadAndUse()
    {
        load();
        operateUse();
    }

    public void merchandisePurchase()
    {
        hide();
        merchandiseItem.purchase();
    }

    public void addToMecart()
    {
        hide();
        merchandiseItem.addToMeccart();
    }

}
