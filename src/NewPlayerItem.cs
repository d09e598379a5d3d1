/*
 * One seat in the room. Its property setters keep the sprites matched to their flags, initRole
 * fills the seat from a RolePlayerInfo, and reset turns it back into an empty seat. The 3D role
 * model is skipped when one is already shown, and reset destroys it.
 */
using UnityEngine;

public class NewPlayerItem : MonoBehaviour {

    public RolePlayerInfo roleInfo;
    public UISprite sprite_leader;
    public UISprite sprite_prepare;
    
    public UILabel label_name;
    public UILabel label_lv;
    public UISprite sprite_dizuo;
    public UILabel label_state;

    public OnlyRoleShowController roleShowController;
    public RoleContainer roleContainer;
    public RoleRotateController roleRotateController;

    public NGUIAniController loading;

    public MotionUtils motionUtils;

    bool isOpened = false;
    /// <summary>
    /// Setting it also activates or deactivates the whole seat object, so a closed seat is hidden.
    /// </summary>
    public bool IsOpened
    {
        get { return isOpened; }
        set 
        {
            isOpened = value;
            gameObject.SetActive(isOpened);
        }
    }

    int teamIndex;

    /// <summary>
    /// Write-only: it picks the base sprite "team" plus the index, so 2 gives "team2".
    /// </summary>
    public int TeamIndex
    {
        set {
            teamIndex = value;
            sprite_dizuo.spriteName = "team" + teamIndex;
        }
    }

    bool isLeader;
    public bool IsLeader
    {
        get { return isLeader; }
        set
        {
            isLeader = value;
            sprite_leader.gameObject.SetActive(isLeader);
        }
    }

    bool isPrepare;
    public bool IsPrepare
    {
        get { return isPrepare; }
        set
        {
            isPrepare = value;
            // The leader never shows a ready mark. IsLeader must therefore be set before
            // IsPrepare, as initRole and reset do.
            sprite_prepare.gameObject.SetActive(!IsLeader && isPrepare);
        }
    }

    public void initRole(RolePlayerInfo roleInfo)
    {
        // A null entry or an empty PlayerID means an empty seat.
        if (roleInfo == null || string.IsNullOrEmpty(roleInfo.PlayerID))
        {
            reset();
            return;
        }
        this.roleInfo = roleInfo;

        label_name.text = roleInfo.Name;
        IsLeader = roleInfo.IsLeader;
        IsPrepare = roleInfo.IsPrepare;
        label_state.gameObject.SetActive(false);

        //如果当前角色已经显示(wait状态，且还未变化),不用再变化
        if (roleShowController.currentRole != null)
        {
            return;
        }
        string name = Utils.getIdelMotion(roleInfo.CurrentIdleMotion);
        roleShowController.showRole(roleInfo, name);
    }

    public void reset()
    {
        // roleInfo is an empty object rather than null, so code that reads roleInfo.PlayerID on a
        // reset seat does not hit a null reference.
        roleInfo = new RolePlayerInfo();
        loading.gameObject.SetActive(false);
        label_name.text = string.Empty;
        label_lv.text = string.Empty;
        IsLeader = false;
        IsPrepare = false;
        label_state.gameObject.SetActive(true);
        roleShowController.destoyCurRole();
    }


    /// <summary>
    /// initRole stores the same object held in NewPlayerItemsController.roleInfos, so this write
    /// also changes what that controller's isPrepare returns.
    /// </summary>
    public void initReadyState(bool isPrepare)
    {
        IsPrepare = isPrepare;
        roleInfo.IsPrepare = isPrepare;
    }
}
