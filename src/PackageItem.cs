/*
 * Lets the player equip or remove one owned item from a package slot. A click checks the config,
 * then asks the preview controller to reset, and routes the item by config type. Dress and pet
 * items toggle through operateUse, which also releases items the new one replaces. Motion and
 * sound items toggle through operateEquip. Each toggle updates the preview, records the change for
 * the local role, sends a server message and flips IsUsed. The slot depends on its parent Package
 * for the preview controller, the used-content controller and the shop lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PackageItem : MonoBehaviour
{
    /// <summary>
    /// Config of the item in this slot. Null marks an empty slot: OnClick ignores it, and clear
    /// sets it back to null.
    /// </summary>
    public MerchaniseConfigModel mcm;
    private bool isUsed;
    public int slot = 0;
    public UISprite sprite_motion;
    public UISprite sprite_hasEquip;
    public UIButton btn_xufei;
    public UILabel label_leftDay;

    /// <summary>
    /// Setting the property also shows or hides the equipped marker, so every toggle in this class
    /// assigns through IsUsed, not the field.
    /// </summary>
    public bool IsUsed
    {
        get
        {
            return isUsed;
        }
        set
        {
            isUsed = value;
            sprite_hasEquip.gameObject.SetActive(IsUsed);
        }
    }

    private Package mPackage;
    /// <summary>
    /// Searched once on this object and its parents, then cached. init may store the package
    /// directly instead.
    /// </summary>
    public Package MPackage
    {
        get
        {
            if (mPackage == null)
            {
                mPackage = this.gameObject.GetComponentInParent<Package>();
            }
            return mPackage;
        }
    }

    private MerchandiseItem mmerchandiseItem;
    /// <summary>
    /// Looked up lazily from the shop controller by the config id. The getter reads the mPackage
    /// field, not MPackage, so init must have stored the package before the first read.
    /// </summary>
    public MerchandiseItem MmerchandiseItem
    {
        get
        {
            if (mmerchandiseItem == null)
            {
                mmerchandiseItem = mPackage.MshopController.getMerchandiseItem(mcm.Id);
            }
            return mmerchandiseItem;
        }
        set
        {
            mmerchandiseItem = value;
        }
    }

    /// <summary>
    /// The renew button and remaining-days label appear only for items in the temporary pay mode.
    /// Other modes hide the button and leave the label text as it was.
    /// </summary>
    public void refreshPayDay()
    {
        bool isXf = (MmerchandiseItem.PayMode == ShopController.MerchadisePayMode.Temporary);
        btn_xufei.gameObject.SetActive(isXf);
        if (isXf)
        {
            int leftDay = GameConfig.getLeftDayByPayState(MmerchandiseItem.payState);
            label_leftDay.text = leftDay + "天";
        }
    }

    public void merchandisePurchase()
    {
        MmerchandiseItem.purchase();
    }

    /// <summary>
    /// Config, package and used state are stored before the null check, so even an empty slot gets
    /// its equipped marker updated. A non-null config also names the GameObject after its id and
    /// loads its thumbnail.
    /// </summary>
    public void init(Package package,MerchaniseConfigModel dcm, bool isUsed)
    {
        mcm = dcm;
        mPackage = package;
        this.IsUsed = isUsed;
        if (dcm == null)
        {
            return;
        }
        sprite_motion.gameObject.SetActive(true);
        this.name = dcm.Id;
        sprite_motion.atlas = Utils.getShopAtlas(dcm);
        sprite_motion.spriteName = Utils.getThumbName(dcm);
    }

    /// <summary>
    /// Empties the slot and removes this item from the package's ls_dcm list. IsUsed is left
    /// unchanged.
    /// </summary>
    public void clear()
    {
        mcm = null;
        sprite_motion.gameObject.SetActive(false);
        MPackage.ls_dcm.Remove(this);
    }

    /// <summary>
    /// Asks the current used-content controller to add this config. The slot is cleared and renamed
    /// only when an item comes back, and that result, possibly null, is returned to the caller.
    /// </summary>
    public UsedItem load()
    {
        UsedItem mui = MPackage.curUsedContentController.addItem(mcm, false);
        if (mui!=null)
        {
            clear();
            this.name = "zzzzpack";
        }
        return mui;
    }
    void OnClick()
    {
        if (Utils.isNull(mcm))
        {
            return;
        }
        operate();
    }

    /// <summary>
    /// Nothing happens unless resetMyself returns true. Any config type other than the four handled
    /// here falls through with no effect.
    /// </summary>
    public void operate()
    {
        if (!MPackage.getPreviewController().resetMyself())
        {
            return;
        }
        string category = string.Empty;
        string detailCategory = string.Empty;
        if (mcm is DressConfigModel)
        {
            category = "装扮";
            detailCategory = Utils.getMyDressCategoryById(mcm.Id);
            operateUse(category, detailCategory);

        }else if(mcm is PetConfigModel)
        {
            category = "宠物";
            detailCategory = "宠物";
            operateUse(category, detailCategory);

        }else if (mcm is MotionConfigModel)
        {
            category = "动作";
            detailCategory = Utils.getMotionCategoryById(mcm.Id);
            operateEquip(category, detailCategory);

        }  else if (mcm is SoundConfigModel)
        {
            category = "声音";
            detailCategory = Utils.getSoundCategoryById(mcm.Id);
            operateEquip(category, detailCategory);
        }
  

    }

    /// <summary>
    /// Toggles a dress or pet item. Equipping previews it, rewrites the worn list and releases the
    /// items it replaces. Removing rewrites the list and updates the preview directly.
    /// </summary>
    public void operateUse(string category, string detailCategory)
    {
        if (!IsUsed)
        {
            preview();
            // Ids worn before this change. They are captured before useDress rewrites the
            // comma-separated list, so the conflict check sees the old outfit.
            string[] curDress=null;
           
            if (category == "装扮")
            {
                if (GlobalController.rolePlayerInfo.CurrentDress != null)
                {
                    curDress = GlobalController.rolePlayerInfo.CurrentDress.Split(new char[] { ',' },
                  StringSplitOptions.RemoveEmptyEntries);
                }
                GlobalController.rolePlayerInfo.CurrentDress = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentDress, mcm.Id, !isUsed);
            }
            if (category == "宠物")
            {
                if (GlobalController.rolePlayerInfo.CurrentPet != null)
                {
                    curDress =GlobalController.rolePlayerInfo.CurrentPet.Split(new char[] { ',' },
                   StringSplitOptions.RemoveEmptyEntries);
                }
                GlobalController.rolePlayerInfo.CurrentPet = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentPet, mcm.Id, !isUsed);
            }
            // A worn id conflicts when it contains the new item's detail category, or when the new
            // id contains the worn id's first segment before '_'. Example: with category hat and
            // new id hat_05, worn hat_01,shoe_02 releases hat_01 and keeps shoe_02.
            if (curDress != null)
            {
                List<string> ls_unUseId = new List<string>();
                foreach(string id in curDress)
                {
                    string curDetailCategory = id.Split(new char[] { '_' },
                  StringSplitOptions.RemoveEmptyEntries)[0];
                    if (id.Contains(mcm.DetailCategroy) || mcm.Id.Contains(curDetailCategory))
                    {
                        // Only conflicting items whose first id segment differs from the new
                        // item's detail category get a separate release message. All conflicts are
                        // unequipped in the package below.
                        if (mcm.DetailCategroy != curDetailCategory)
                        {
                            MSGSend.sendMSGReqUseContent("装扮",
                                Utils.getMyDressCategoryById(id), id, false);
                        }                        
                        ls_unUseId.Add(id);
                    }
                }
                MPackage.unUseItems(ls_unUseId);
            }

        }
        else
        {
            if (category == "装扮")
            {
                GlobalController.rolePlayerInfo.CurrentDress = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentDress, mcm.Id, !isUsed);
                // Removing a background clears the preview background. Removing any other dress
                // part rebuilds the preview character from the updated dress string.
                if (mcm.DetailCategroy == Flag.backgroundCategory)
                {
                    MPackage.getPreviewController().initBg(null);
                }
                else
                {
                    var dic = Utils.getDress(GlobalController.rolePlayerInfo.CurrentDress);
                    MPackage.getPreviewController().mgRole.ChangeMyTotalElement(GlobalController.rolePlayerInfo.RoleID, dic);
                }

            }
            if (category == "宠物")
            {
                GlobalController.rolePlayerInfo.CurrentPet = GameConfig.useDress(GlobalController.rolePlayerInfo.CurrentPet, mcm.Id, !isUsed);
                MPackage.getPreviewController().removePet();
            }
        }
     
        // These calls come after the branch, so !IsUsed still means the new state: true when
        // equipping, false when removing. The flip must stay last.
        Utils.setUseContent(GlobalController.rolePlayerInfo.RoleID, mcm, !IsUsed);
        MSGSend.sendMSGReqUseContent(category, detailCategory, this.mcm.Id, !IsUsed);
        IsUsed = !isUsed;
    }

    /// <summary>
    /// Works like operateUse but with no conflict handling: it previews only when equipping, then
    /// records locally, notifies the server and flips IsUsed.
    /// </summary>
    public void operateEquip(string category, string detailCategory)
    {
        if (!IsUsed)
        {
            preview();
        }
        Utils.setEquipContent(GlobalController.rolePlayerInfo.RoleID, mcm, !IsUsed);
        MSGSend.sendMSGReqUnLoadContent(category, detailCategory, this.mcm.Id, !IsUsed);
        IsUsed = !isUsed;
    }

    public void preview()
    {
        MPackage.getPreviewController().preview(mcm,false);
    }

 
}
