/*
 * Keeps the Buff icons of one owner under a UIGrid and turns BuffInfo data into Buff objects.
 * refresh rebuilds the whole list, resolving each BuffModel from config first. The addABuff
 * overloads create one buff from an id or from a BuffInfo, replacing any buff with the same config
 * Index. Each round, activeBuff marks all buffs active and updateBuff decrements the active ones,
 * removing those that reach zero. Every removal calls removeFx before destroying the object, so
 * the particle effect and the role's state changes are undone while the buff's data is still
 * there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BuffController : MonoBehaviour
{
    public UIGrid grid;
    /// <summary>
    /// Holds the live Buff components in the order they were added; each entry's GameObject is a
    /// child of grid.
    /// </summary>
    public List<Buff> ls_buffs = new List<Buff>();

    //刷新buffs
    public void refresh(string ownerId, List<BuffInfo> ls_buffInfos)
    {
        //先清除buff
        foreach (var item in ls_buffs)
        {
            //移除粒子特效
            item.removeFx();
            // Destroying inside the loop is fine because ls_buffs itself is cleared only after the
            // loop.
            DestroyImmediate(item.gameObject);
        }
        ls_buffs.Clear();

        // A null list clears only; an empty list clears and still repositions the grid.
        if (ls_buffInfos == null)
        {
            return;
        }

        foreach (var item in ls_buffInfos)
        {
            // init and addABuff need BuffModel; an id missing from config leaves it null, and
            // addABuff then skips that buff silently.
            item.BuffModel = Utils.getBuffConfigModel(item.BuffId);
            addABuff(item, ownerId);
        }

        grid.Reposition();
    }

    public void removeABuff(Buff buff)
    {
        buff.removeFx();
        DestroyImmediate(buff.gameObject);
        ls_buffs.Remove(buff);
        grid.Reposition();
    }

    #region

    //更新剩余时间
    public void updateBuff(int curcircle)
    {
        // Removals are collected first because removeABuff removes from ls_buffs, which would skip
        // entries in this index loop. Inactive buffs are not decremented; for example, LeftCircle
        // 1 becomes 0 and the buff is removed after the loop.
        List<Buff> ls_needtoRemove = new List<Buff>();
        for (int i = 0; i < ls_buffs.Count; i++)
        {
            if (!ls_buffs[i].buffInfo.IsActive)
            {
                continue;
            }
            ls_buffs[i].buffInfo.LeftCircle--;
            ls_buffs[i].updateBuff();
            if (ls_buffs[i].buffInfo.LeftCircle==0)
            {
                ls_needtoRemove.Add(ls_buffs[i]);
            }
        }

        for (int i = 0; i < ls_needtoRemove.Count; i++)
        {
            removeABuff(ls_needtoRemove[i]);
        }
    }

    //一轮内添加的Buff，激活
    public void activeBuff()
    {
        // Sets every buff active, not just new ones, so a buff added during a round first loses a
        // turn at the updateBuff after this call. BuffInfo.IsActive defaults to false.
        for (int i = 0; i < ls_buffs.Count; i++)
        {
            ls_buffs[i].buffInfo.IsActive = true;
        }
    }

    //是否存在该buff
    public bool hasBuff(string buffId)
    {
        // Matches by buffId, while addABuff replaces by config Index.
        Buff needBuff = ls_buffs.Where(item => item.buffId == buffId).FirstOrDefault();
        return needBuff != null;
    }

    //手动添加一个buff,用于动态逻辑添加buff
    public void addABuff(string buffId, string ownerId,int bornCircle)
    {
        // A new buff lasts the config's KeepTime turns; an unknown id adds nothing.
        BuffConfigModel buffConfigModel = Utils.getBuffConfigModel(buffId);
        if (buffConfigModel == null)
        {
            return;
        }
        BuffInfo buffInfo;
        buffInfo = new BuffInfo { BuffId = buffId, LeftCircle = buffConfigModel.KeepTime, BornCircle = bornCircle,BuffModel=buffConfigModel };
        addABuff(buffInfo, ownerId);
    }

    //移除一个buff,用于动态逻辑消除buff
    public void removeABuff(string buffId, string ownerId)
    {
        // Only the first buff with this id is removed.
        Buff needBuff = ls_buffs.Where(item => item.buffId == buffId).FirstOrDefault();
        if (needBuff != null)
        {
            removeABuff(needBuff);
        }
    }

    //增加一个buff
    public void addABuff(BuffInfo buffInfo, string mownerId)
    {
        if (buffInfo == null)
        {
            return;
        }
        BuffConfigModel buffModel = buffInfo.BuffModel;
        if (buffModel == null)
        {
            return;
        }
        //从buff列表中找到下标一样的buff，如果找到，则先移除
        Buff findBuff = ls_buffs.Where(item => item.buffInfo.BuffModel.Index == buffModel.Index).FirstOrDefault();
        if (findBuff != null)
        {
            removeABuff(findBuff);
        }


        Buff newbuff = GlobalController.instantiateBuff().GetComponent<Buff>();
        newbuff.transform.parent = grid.transform;
        newbuff.transform.localPosition = Vector3.zero;
        newbuff.transform.localScale = Vector3.one;
        // The new icon is laid out before init runs and before it joins ls_buffs.
        grid.Reposition();
        newbuff.init(buffInfo, mownerId);
        ls_buffs.Add(newbuff);
    }

    /// <summary>
    /// Adds a Buff built from e.obj as a child of the grid. Unlike addABuff, it sets the fields
    /// directly and never calls init, so the sprite, label, particle effect and state changes are
    /// not applied.
    /// </summary>
    private void addBuffUtils_completeEvent(object sender, PetEventArgs e)
    {
        Buff buff = NGUITools.AddChild(grid.gameObject, e.obj).GetComponent<Buff>();
        if (buff == null)
        {
            return;
        }
        grid.Reposition();
        buff.transform.localScale = Vector3.one;
        BuffInfo buffInfo = e.orign as BuffInfo;
        buff.buffInfo = buffInfo;
        buff.buffId = buffInfo.BuffId;
        buff.ownerId = e.ownerId;
        ls_buffs.Add(buff);
    }
    #endregion
}
