/*
 * Tracks which dress items are currently worn, grouped into UsedContent categories plus a separate
 * half-dress group. UsedContentController fills these groups from server Content lists and adds
 * items by merchandise category. When a dress is put on, it takes off the conflicting items,
 * saving each change with Utils.setUseContent and reporting it through MSGSend. Each UsedItem is a
 * slot widget bound to one UsedContent; its Used setter updates the worn marker and calls back
 * into that owner, and unload returns the item to the current Package.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ProtoBuf;


using TcpLabCommon;

using UnityEngine;
public class UsedContentController : MonoBehaviour
{
    public List<UsedContent> Contents = new List<UsedContent>();
    public UsedContent halfDress;
    public Package currentPackage;
    public string category;

    /// <summary>
    /// A half dress clears every worn item, in any category, whose DetailCategroy appears as a
    /// substring of the new dress Id. Any other dress clears only the half-dress items whose Id
    /// contains the new dress's DetailCategroy.
    /// </summary>
    public void replaceSameContent(DressConfigModel dcm)//换全身装扮
    {

        // Matches are gathered first and changed afterwards, so the Used setter's call back into
        // the owning UsedContent never runs while ls_usedItem is being enumerated.
        List<UsedItem> usedItems = new List<UsedItem>();

        if (GameConfig.isHalfDress(dcm))
        {
            foreach (UsedContent content in Contents)
            {
                foreach (UsedItem item in content.ls_usedItem)
                {
                    if (dcm.Id.Contains(item.configModel.DetailCategroy))
                    {
                        usedItems.Add(item);
                    }
                }
            }

            foreach (UsedItem item in usedItems)
            {
                item.Used = false;

                Utils.setUseContent(GlobalController.rolePlayerInfo.RoleID, item.configModel, false);
                MSGSend.sendMSGReqUseContent("装扮", Utils.getMyDressCategoryById(item.configModel.Id), item.configModel.Id, false);
            }
        }
        else
        {   
            foreach (UsedItem item in halfDress.ls_usedItem)
            {
                if (item.configModel.Id.Contains(dcm.DetailCategroy))
                {
                    usedItems.Add(item);
                }
            }

            foreach (UsedItem item in usedItems)
            {
                item.Used = false;

                Utils.setUseContent(GlobalController.rolePlayerInfo.RoleID, item.configModel, false);
                MSGSend.sendMSGReqUseContent("装扮", Utils.getMyDressCategoryById(item.configModel.Id), item.configModel.Id, false);
            }
        }

    }


    public void init(List<Content> ls_Content)
    {
        if (ls_Content == null)
        {
            return;
        }
        foreach (Content item in ls_Content)
        {

            // Content entries whose DetailCategory has no matching UsedContent are skipped.
            UsedContent uc = (from item2 in Contents
                              where item2.category == item.DetailCategory
                              select item2).FirstOrDefault();
            if (uc != null)
                uc.init(item);
        }
    }

    public UsedItem addItem(MerchaniseConfigModel mcm, bool isUsed)
    {
        UsedContent uc = (from item in Contents
                          where item.category == mcm.Categroy
                          select item).FirstOrDefault();

        // This relies on a UsedContent existing for mcm.Categroy; the returned slot comes from
        // that group's own addItem.
        return uc.addItem(mcm, isUsed);
    }
}

public class UsedItem : MonoBehaviour
{
    public MerchaniseConfigModel configModel;
    public UISprite sprite_dress;
    public UISprite sprite_used;

    private UsedContent usedContent;

    private bool used;

    public bool Used
    {
        get { return used; }
        set
        {
            used = value;
            this.sprite_used.gameObject.SetActive(used);
            usedContent.setUsedItem(this);
        }
    }

    void Start()
    {
        if (GetComponent<UIDragScrollView>() == null)
        {
            // UIDragScrollView lets a drag that starts on the item scroll the enclosing NGUI
            // scroll view.
            gameObject.AddComponent<UIDragScrollView>();
        }
        sprite_dress.type = UIBasicSprite.Type.Simple;
    }

    public void init(UsedContent usedContent, MerchaniseConfigModel configModel, bool Used)
    {
        // usedContent is assigned before Used is set, because the Used setter calls
        // usedContent.setUsedItem.
        this.usedContent = usedContent;
        this.configModel = configModel;
        sprite_dress.gameObject.SetActive(true);
        sprite_dress.atlas = Utils.getShopAtlas(configModel);
        sprite_dress.spriteName = Utils.getThumbName(configModel);
        this.Used = Used;
    }

    public void unload()
    {
        sprite_dress.gameObject.SetActive(false);
        Used = false;
        // configModel is handed back to the package before it is cleared. Once it is null, OnClick
        // ignores the empty slot.
        getCurPackage().addItem(configModel, false);
        configModel = null;
    }

    public UsedContentController getUseContentController()
    {
        return usedContent.MusedContentController;
    }
    Package getCurPackage()
    {
        return usedContent.getCurPackage();
    }

    public void OnClick()
    {
        if (Utils.isNull(configModel))
        {
            return;
        }
        sprite_dress.root.GetComponent<ContentController>().usedItemMsgBox.show(this);
    }
}
