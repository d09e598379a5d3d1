/*
 * Builds the inventory grid of owned goods. init parses the comma-separated id lists of each
 * Content record, finds each id in the matching dress, motion, sound or pet config, and passes it
 * to addItem along with whether it is in use. addItem fills empty slots first and grows the grid a
 * whole row at a time. existItems holds every slot, filled or empty, while ls_dcm holds only slots
 * that received goods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Package : MonoBehaviour
{
    //包裹项的集合
    public List<PackageItem> ls_dcm = new List<PackageItem>();
    public List<PackageItem> existItems = new List<PackageItem>();
    public UIGrid grid;
    public UIScrollView scrollview;
    public PackageItem pdiPrefab;
    public UsedContentController curUsedContentController;

    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="mcm"></param>
    public void addItem(MerchaniseConfigModel mcm, bool isUsed)
    {
        // Duplicates are skipped by config equality, so the same goods never take two slots.
        PackageItem existItem = existItems.Where(item => item.mcm !=null && item.mcm.Equals(mcm)).FirstOrDefault();
        //如果已经存在这个物件，那么无需创建新的item
        if (existItem != null)
        {
            return;
        }
        PackageItem firstEmpty = existItems.Where(item => Utils.isNull(item.mcm)).FirstOrDefault();
        //存在空位，就使用之
        if (firstEmpty != null)
        {
            //使用
            firstEmpty.init(this, mcm, isUsed);
            ls_dcm.Add(firstEmpty);
        }
        else
        {
            //否则创建一行
            for (int i = 0; i < Flag.packageRowCount; i++)
            {
                PackageItem item = NGUITools.AddChild(grid.gameObject, pdiPrefab.gameObject).GetComponent<PackageItem>();
                if (i == 0)
                {
                    item.init(this, mcm, isUsed);
                    ls_dcm.Add(item);
                }
                existItems.Add(item);
            }
        }
        grid.Reposition();
        // Reposition lays out any new slots, and ResetPosition returns the scroll view to its
        // start.
        scrollview.ResetPosition();
    }

    /// <summary>
    /// 移除物品
    /// </summary>
    /// <param name="dcm"></param>
    public void removeItem(MerchaniseConfigModel dcm)
    {
        // Searches the live child components rather than the lists, and clears the slot in place
        // so it counts as empty for the next addItem.
        PackageItem packageItem = GetComponentsInChildren<PackageItem>().Where(item => item.mcm != null && item.mcm.Equals(dcm)).FirstOrDefault();
        if (packageItem != null)
        {
            packageItem.clear();
        }
    }

    /// <summary>
    /// 移除物品
    /// </summary>
    /// <param name="id"></param>
    public void removeItem(string id)
    {
        PackageItem packageItem = GetComponentsInChildren<PackageItem>().Where(item => item.mcm != null && item.mcm.Id == id).FirstOrDefault();
        if (packageItem != null)
        {
            packageItem.clear();
        }
    }

    public void init(List<Content> ls_content)
    {
        if (ls_content==null)
        {
            return;
        }
        foreach (Content content in ls_content)
        {
            if (string.IsNullOrEmpty(content.All)) {
                continue;
            }

            string[] allContent = content.All.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (allContent == null || allContent.Length == 0) {
                continue;
            }

            for (int i = 0; i < allContent.Length; i++)
            {
                MerchaniseConfigModel goods = null;
                bool isUsed = false;
                // Dress and pet goods count as in use when listed in Used, while motion and sound
                // goods count as in use when listed in Equip.
                switch (content.Category)
                {
                    case "装扮":
                        goods = Utils.dressConfigs.DressConfigModels.Where(item2 => item2.Id == allContent[i]).FirstOrDefault();
                        isUsed = !string.IsNullOrEmpty(content.Used) && content.Used.Split(',').Contains(allContent[i]);
                        break;
                    case "动作":
                        goods = Utils.motionConfigs.MotionConfigModels.Where(item2 => item2.Id == allContent[i]).FirstOrDefault();
                        isUsed = !string.IsNullOrEmpty(content.Equip) && content.Equip.Split(',').Contains(allContent[i]);
                        break;
                    case "声音":
                        goods = Utils.soundConfigs.SoundConfigModels.Where(item2 => item2.Id == allContent[i]).FirstOrDefault();
                        isUsed = !string.IsNullOrEmpty(content.Equip) && content.Equip.Split(',').Contains(allContent[i]);
                        break;
                    case "宠物":
                        goods = Utils.petConfigs.PetConfigModels.Where(item2 => item2.Id == allContent[i]).FirstOrDefault();
                        isUsed = !string.IsNullOrEmpty(content.Used) && content.Used.Split(',').Contains(allContent[i]);
                        break;
                }
                // Ids with no config entry, and categories not matched above, are skipped.
                if (goods == null)
                {
                    continue;
                }
                this.addItem(goods, isUsed);
            }
        }
    }

    public void tidyPackage() {
        
        grid.Reposition();
    }

    public bool isExist(MerchaniseConfigModel mcm)
    {
        // Checks ownership against the stored content of the current role instead of the grid, by
        // looking for the id in its All list.
        Content content = ContentManager.getInstance().getContentByCategory(GlobalController.rolePlayerInfo.RoleID,mcm.BigCategroy, mcm.Categroy);
        if (content == null)
        {
            return false;
        }

        return content.All.Split(',').Contains(mcm.Id);
    }

    private ShopController mshopController;
    public ShopController MshopController
    {
        get{
            if (mshopController==null)
            {
                   // Looked up once on the UI root and then cached.
                   mshopController= Utils.getUIRoot().GetComponent<ShopController>();
            }
            return mshopController;
        }
    }
    public PreviewController getPreviewController()
    {
        return MshopController.pc;
    }

    public void unUseItems(List<string> ls_items) {
        
        foreach (string item in ls_items) {
            // Only slots in ls_dcm can be marked unused; ids with no slot are ignored.
            PackageItem pi = ls_dcm.Where(item2 => item2.mcm.Id == item).FirstOrDefault();
            if (pi!=null) {
                pi.IsUsed = false;
            }
        }
    }

    public void refreshPayDay()
    {
        foreach (PackageItem item in ls_dcm)
        {
            item.refreshPayDay();
        }
    }
}
