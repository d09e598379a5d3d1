/*
 * Shows one status effect on a role as a UI icon and applies that effect's visible side. init
 * takes a BuffInfo whose BuffModel is already filled in. It sets the sprite and the remaining-turn
 * label, attaches an optional particle effect to a bone of the owning role, and for the "stun" and
 * "turnround" states changes that role's motion or movement through GameManager. removeFx undoes
 * the particle effect and those state changes. updateBuff only re-reads the turn count after
 * BuffController has decremented it. A long press on the icon shows a tooltip, releasing hides it,
 * and the effect hook is empty in the base and in every subclass shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Buff : WJGameObject
{
    /// <summary>
    /// Key into GameManager.instance.dic_roles; init and removeFx both look the owning role up by
    /// it.
    /// </summary>
    public string ownerId;
    public string buffId;
    public BuffInfo buffInfo;
    private NGUILongPress mnguiLongPress;
    public UISprite sprite_buff;
    public UILabel label_leftcount;


    //buff效果可能有粒子特效fx
    public GameObject fx;

    #region

    /// <summary>
    /// Adds an NGUILongPress component on first read and caches it, so Start and OnDestroy
    /// subscribe and unsubscribe on the same component; the setter only stores the reference.
    /// </summary>
    public NGUILongPress MnguiLongPress
    {
        get
        {
            if (mnguiLongPress == null)
            {
                mnguiLongPress = gameObject.AddComponent<NGUILongPress>();
            }
            return mnguiLongPress;
        }

        set
        {
            mnguiLongPress = value;
        }
    }

    /// <summary>
    /// Precondition: buffInfo.BuffModel is non-null, and ownerId is in dic_roles whenever the model
    /// has an FxId or a State. The icon's sprite name is the buff id itself.
    /// </summary>
    public void init(BuffInfo buffInfo, string ownerId)
    {
        this.buffInfo = buffInfo;
        buffId = buffInfo.BuffId;
        this.ownerId = ownerId;
        sprite_buff.spriteName = buffId;
        label_leftcount.text = buffInfo.LeftCircle + "";
        if (!string.IsNullOrEmpty(buffInfo.BuffModel.FxId))
        {
            string fxid = Utils.getSkillConfigModel(buffInfo.BuffModel.FxId).BuffFx;
            fx = Utils.getSkillEffect(fxid);
            // The second '_'-separated part of the effect id names the attach point, e.g.
            // "x_head_y" gives "head"; an id with fewer than two parts throws here. Flag.origin
            // means the role root, any other value is found as a child transform by that name.
            string bornpos = fxid.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1];
            Transform parentBone=Flag.origin.Equals(bornpos)?GameManager.instance.dic_roles[ownerId].transform:GameManager.instance.dic_roles[ownerId].transform.Find(bornpos);
            fx.transform.parent = parentBone;
            fx.transform.localPosition = Vector3.zero;
        }
        if (!string.IsNullOrEmpty(buffInfo.BuffModel.State))
        {
            // dic_motionUtils is keyed by the role's roleId, while dic_roles is keyed by ownerId,
            // so both ids go into the queued motion.
            string mownerId = GameManager.instance.dic_roles[ownerId].roleId;
            string bundleName;
            switch (buffInfo.BuffModel.State)
            {
                case "stun":
                    // Queues the stun animation; removeFx queues the idle animation to end it.
                    bundleName = Utils.getMotion(string.Empty, "晕眩动作");
                    GameManager.instance.dic_motionUtils[mownerId].setQueueMotion(new MotionEventArgs { BundleName = bundleName, PlayerId = ownerId, RoleId = mownerId, AniState = RoleAnimatorController.AniState.stun });
                    break;
                case "turnround":
                    // Clears stopNext on the role's move controller, and removeFx sets it back to
                    // true.
                    GameManager.instance.dic_roles[ownerId].roleMoveController.stopNext = false;
                    GameManager.instance.dic_roles[ownerId].lookAtPerview();
                    break;
            }
        }
    }

    /// <summary>
    /// Waits one second of game time, then runs the action if it is not null.
    /// </summary>
    private IEnumerator testdelaytostun(Action action)
    {
        yield return new WaitForSeconds(1f);
        if (action != null)
        {
            action();
        }
    }

    //移除特效
    public void removeFx()
    {
        if (fx != null)
        {
            Destroy(fx);
        }
        string mownerId;
        string bundleName;
        // Must run while the owner is still in dic_roles for "stun" and "turnround"; any other or
        // null State only destroys the particle effect.
        switch (buffInfo.BuffModel.State)
        {
            case "stun":
                mownerId = GameManager.instance.dic_roles[ownerId].roleId;
                bundleName = Utils.getMotion(string.Empty, "空闲动作");
                GameManager.instance.dic_motionUtils[mownerId].setQueueMotion(new MotionEventArgs { BundleName = bundleName, PlayerId = ownerId, RoleId = mownerId, AniState = RoleAnimatorController.AniState.idle });
                break;
            case "turnround":
                GameManager.instance.dic_roles[ownerId].roleMoveController.stopNext = true;
                break;
        }
    }

    //更新剩余回合数信息
    public void updateBuff()
    {
        // Only redraws the label; BuffController.updateBuff does the decrement before calling
        // this.
        label_leftcount.text = buffInfo.LeftCircle + "";
    }

    #endregion

    //长按
    void Start()
    {
        MnguiLongPress.LongPressEvent += MnguiLongPress_LongPressEvent;
    }

    void OnDestroy()
    {
        MnguiLongPress.LongPressEvent -= MnguiLongPress_LongPressEvent;
    }

    void MnguiLongPress_LongPressEvent(object sender, EventArgs e)
    {
        // The long-press event passes its pressed state as the sender, so a sender that is not a
        // bool throws on this cast.
        bool islongpress = (bool)sender;
        if (islongpress)
        {
            //获取buff信息并显示
            string longpressDes = string.Format("{0}{3}{1}{3}剩余回合:{2}", buffInfo.BuffModel.Name, buffInfo.BuffModel.Description, buffInfo.LeftCircle,System.Environment.NewLine);
            UITooltip.Show(longpressDes);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    //触发buff效果
    public virtual void effect()
    {
    }
}


/// <summary>
/// Each subclass below overrides effect only to call the empty base, so each behaves exactly like
/// Buff.
/// </summary>
public class DrunkardBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}

public class LuckyCloverBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}

public class SafeBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}

public class ShitBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}

public class SleepBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}

public class SlientBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}

public class SnailBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}


public class TurnRoundBuff : Buff
{
    public override void effect()
    {
        base.effect();
    }
}
