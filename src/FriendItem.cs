using UnityEngine;

/// <summary>
/// One row of the friend list or of the search results. A friend's row deletes the friend or
/// invites it into my room; a found player's row sends it a friend request.
/// </summary>
public class FriendItem : MonoBehaviour
{
    public enum OperateMode
    {
        AddFriend,
        Complete,
        Friend
    }

    public RolePlayerInfo rolePlayerInfo;

    public UILabel label_name;
    public UILabel label_onLine;
    public UISprite sprite_active;
    public UIButton btn_addFriend;
    public UIButton btn_delFriend;
    public UIButton btn_invite;

    private bool isActive;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
            sprite_active.gameObject.SetActive(isActive);
        }
    }

    private OperateMode mOperateMode;
    public OperateMode MOperateMode
    {
        get
        {
            return mOperateMode;
        }
        set
        {
            // AddFriend: a found player; Complete: the request is sent, or it is a friend already;
            // Friend: a row of the friend list.
            mOperateMode = value;
            btn_addFriend.gameObject.SetActive(mOperateMode != OperateMode.Friend);
            btn_addFriend.isEnabled = mOperateMode == OperateMode.AddFriend;
            btn_delFriend.gameObject.SetActive(mOperateMode == OperateMode.Friend);
            btn_invite.gameObject.SetActive(mOperateMode == OperateMode.Friend);
        }
    }

    private FriendItemsController mFriendItemsController;
    public FriendItemsController MFriendItemsController
    {
        get
        {
            if (mFriendItemsController == null)
            {
                mFriendItemsController = gameObject.GetComponentsInParent<FriendItemsController>(true)[0];
            }
            return mFriendItemsController;
        }
    }

    /// <summary>
    /// Called right after the row is added to its grid, so the grid tells a friend's row from a
    /// found player who is a friend already.
    /// </summary>
    public void init(RolePlayerInfo info, bool isFriend)
    {
        rolePlayerInfo = info;
        label_name.text = info.Name;
        IsActive = false;
        if (!isFriend)
        {
            MOperateMode = OperateMode.AddFriend;
        }
        else if (transform.parent == MFriendItemsController.uiGridFriend.transform)
        {
            MOperateMode = OperateMode.Friend;
        }
        else
        {
            MOperateMode = OperateMode.Complete;
        }
        updateOnLine(info.IsOnline);
    }

    /// <summary>
    /// The state is kept in rolePlayerInfo too, as the chat's private list reads it from there.
    /// </summary>
    public void updateOnLine(bool isOnline)
    {
        rolePlayerInfo.IsOnline = isOnline;
        label_onLine.text = isOnline ? "在线" : "离线";
        btn_invite.isEnabled = isOnline;
    }

    void OnClick()
    {
        MFriendItemsController.CurFriendItem = this;
    }

    public void addFriend()
    {
        MSGSend.sendMSGReqAddFriend(rolePlayerInfo.PlayerID, rolePlayerInfo.RoleID);
        MOperateMode = OperateMode.Complete;
    }

    /// <summary>
    /// The row leaves ls_friends too, so the deleted role no longer counts as a friend.
    /// </summary>
    public void delFriend()
    {
        MSGSend.sendMSGReqDelFriend(rolePlayerInfo.PlayerID, rolePlayerInfo.RoleID, GlobalController.myInfo.Id, GlobalController.rolePlayerInfo.RoleID);
        MFriendItemsController.ls_friends.Remove(this);
        MFriendItemsController.delFriendItem(this);
    }

    public void inviteFriend()
    {
        Room room = MFriendItemsController.chatController.getMyRoom();
        if (room == null)
        {
            MyUIToolTip.Show("进入房间后才能邀请好友");
            return;
        }
        MSGSend.sendMSGReqInviteFriend(room.Id, rolePlayerInfo.PlayerID, GlobalController.rolePlayerInfo.Name, rolePlayerInfo.RoleID);
        MyUIToolTip.Show("已发送邀请");
    }
}
