/*
 * Manages one category row of a used-content panel. init fills the slot list ls_allItems from the
 * Content's comma-separated Equip ids, resolving each against the config table of its category and
 * marking the id equal to Content.Used. setUsedItem keeps ls_usedItem to at most one item per
 * overlapping detail category. The toggle sends the random flag to the server and also writes it
 * into the stored Content.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UsedContent : MonoBehaviour
{
    public string category;
    public Content content;

    public UILabel label_category;
    public bool isRandom;
    public UIToggle toogle;

    private UsedContentController musedContentController;
    /// <summary>
    /// Found among the parents on first use and then cached.
    /// </summary>
    public UsedContentController MusedContentController
    {
        get
        {
            if (musedContentController == null)
            {
                musedContentController = gameObject.GetComponentInParent<UsedContentController>();
            }
            return musedContentController;
        }
    }

    /// <summary>
    /// 因为香水数据是不完整的
    /// </summary>
    public List<UsedItem> ls_allItems = new List<UsedItem>();
    /// <summary>
    /// 总的内容
    /// </summary>
    public List<UsedItem> ls_usedItem = new List<UsedItem>();

    public void setUsedItem(UsedItem usedItem)
    {
        // Deselecting only removes the item from the selected list; nothing else is touched.
        if (!usedItem.Used)
        {
            //在ls_usedItem里面有数据则删除（原来是选中的现在设置成未选中）
            if (ls_usedItem.Contains(usedItem))
            {
                ls_usedItem.Remove(usedItem);
            }

            return;
        }
        foreach (UsedItem item in ls_usedItem)
        {
            // Two items clash when either DetailCategroy string contains the other. The break
            // stops after the first clash, which also avoids continuing a foreach over a list that
            // was just modified.
            if (item.configModel.DetailCategroy.Contains(usedItem.configModel.DetailCategroy) || usedItem.configModel.DetailCategroy.Contains(item.configModel.DetailCategroy))
            {
                item.Used = false;
                ls_usedItem.Remove(item);
                break;
            }
        }
        // The new item is always added, either after displacing a clash or alongside the others.
        ls_usedItem.Add(usedItem);
    }

    void Start()
    {
        if (toogle != null)
        {
            toogle.onChange.Add(new EventDelegate
                (
                    delegate()
                    {
                        // Ignores changes that match isRandom, such as the value set in init, so
                        // only real user changes send a message.
                        if (toogle.value == isRandom)
                        {
                            return;
                        }
                        //发送消息
                        MSGSend.sendMSGReqContentRandom(MusedContentController.category, category, toogle.value);

                        isRandom = toogle.value;
                        // Updates the stored Content for the current role so it matches the flag
                        // just sent.
                        Content tmpContent = ContentManager.getInstance().getContentByCategory(GlobalController.rolePlayerInfo.RoleID, MusedContentController.category, category);
                        if (tmpContent != null)
                        {
                            tmpContent.IsRandom = isRandom;
                        }
                    }
                ));
        }
    }

    public Package getCurPackage()
    {
        return MusedContentController.currentPackage;//action is motion
    }

    //工具
    //分类  帽子，眼镜，发色，发型等
    //nothing表示卸下或者相应的为空
    public void init(Content content)
    {
        this.content = content;
        label_category.text = content.DetailCategory;

        if (toogle != null)
        {
            // isRandom is set before toggle.value so the change handler sees no difference and
            // sends nothing.
            isRandom = content.IsRandom;
            toogle.value = content.IsRandom;
        }

        if (string.IsNullOrEmpty(content.Equip))
        {
            return;
        }

        // Empty entries are dropped: "a,,b" gives two ids, and "," gives none and returns below.
        string[] strss = content.Equip.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (strss == null || strss.Length == 0)
        {
            return;
        }
        Debug.Log(strss[0]);//ball;nothing;candyGlowStick
        List<MerchaniseConfigModel> ls_mcm = new List<MerchaniseConfigModel>();
        foreach (string str in strss)
        {
            MerchaniseConfigModel mcm = null;

            // Any other category falls to default and leaves mcm null.
            switch (content.Category)//Dress，存储的数据是装扮的ConfigId，mcm中的Id等于ConfigId
            {
                case "装扮":
                    {
                        mcm = Utils.dressConfigs.DressConfigModels.Where(item => item.Id == str).FirstOrDefault();
                        break;
                    }
                case "动作":
                    {
                        mcm = Utils.motionConfigs.MotionConfigModels.Where(item => item.Id == str).FirstOrDefault();
                        break;
                    }
                case "声音":
                    {
                        mcm = Utils.soundConfigs.SoundConfigModels.Where(item => item.Id == str).FirstOrDefault();
                        break;
                    }
                case "宠物":
                    {
                        mcm = Utils.petConfigs.PetConfigModels.Where(item => item.Id == str).FirstOrDefault();
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            // A null model is still added, which keeps ls_mcm aligned index-for-index with strss.
            ls_mcm.Add(mcm);
        }

        for (int i = 0; i < ls_mcm.Count; i++)
        {
            // Slot i gets the i-th id, so ls_allItems needs at least as many slots as there are
            // ids, or indexing throws.
            bool isUsed = strss[i] == content.Used;
            ls_allItems[i].init(this, ls_mcm[i], isUsed);
        }
    }

    /// <summary>
    /// for drag
    /// </summary>
    /// <param name="mcm"></param>
    /// <param name="isUsed"></param>
    /// <returns></returns>
    public UsedItem addItem(MerchaniseConfigModel mcm, bool isUsed)
    {
        // Uses the first slot whose configModel Utils.isNull reports as empty; when no slot is
        // free, it returns null.
        UsedItem item = ls_allItems.Where(item2 => Utils.isNull(item2.configModel)).FirstOrDefault();
        if (item == null)
        {
            return null;
        }

        item.init(this, mcm, isUsed);
        return item;
    }


}
