/*
 * Drives the hall screen as a state machine over HallMode. Setting MHallMode first runs exit work
 * for the old state (only leaving InRoom resets the player slots), then the entry method for the
 * new state. The entry methods toggle the create, room-list and in-room panels, the room tab, the
 * back button or the loading animation. Start restores a room carried in GlobalController from an
 * earlier scene, then registers handlers for create-room, quick-join and friend-invite messages.
 * When the player is already seated, an invite is stored and an exit is sent first, leaving
 * InRoomController to accept it once the exit succeeds.
 */
using System;
using UnityEngine;
using System.IO;
using ProtoBuf;
using TcpLabCommon;

public class HallController : MonoBehaviour {

    public enum HallMode
    {
        None,
        WaitingChooseRoom,
        CreatingRoom,
        InRoom,
        WaitingResponse,
        CompleteWaitingResponse
    }

    public UIButton btn_exitHall;
    public UIButton btn_quickJoinRoom;
    public UIButton btn_back;
    public UIButton btn_createRoom;
    public UIPanel createRoomPanel;
    public UIPanel inRoomPanel;
    public UIPanel roomPanel;
    public UIToggle roomTab;
    public InRoomController inRoomController;
    public RoomController roomController;
    public ChatController chatController;
    public PlayerInfoItem playerInfoItem;
    public NGUIAniController loading;

    public Room.BattleMode curBattleMode;

    private HallMode mHallMode;
    public HallMode MHallMode
    {
        get
        {
            return mHallMode;
        }
        set
        {
            // Assigning the current mode is a no-op, so entry work such as toInRoom's panel
            // changes never runs twice in a row.
            if(mHallMode == value)
            {
                return;
            }
            //前一状态
            HallMode preMode = mHallMode;
            switch (preMode)
            {
                case HallMode.None:
                    break;
                case HallMode.WaitingChooseRoom:
                    break;
                case HallMode.CreatingRoom:
                    break;
                case HallMode.InRoom:
                    // Leaving a room resets the player slots before the new mode's panels are
                    // shown.
                    this.inRoomController.playerItemsController.reset();
                    break;
                case HallMode.WaitingResponse:
                    break;
                case HallMode.CompleteWaitingResponse:
                    break;
                default:
                    break;
            }

            /* 赋值， 准备转换成下一个状态 */
            mHallMode = value;

            switch (mHallMode)
            {
                case HallMode.None:
                    break;
                case HallMode.WaitingChooseRoom:
                    this.toWaitingChooseRoom();
                    break;
                case HallMode.CreatingRoom:
                    this.toCreatingRoom();
                    break;
                case HallMode.InRoom:
                    this.toInRoom();
                    break;
                case HallMode.WaitingResponse:
                    this.toWaitingResponse();
                    break;
                case HallMode.CompleteWaitingResponse:
                    this.toCompleteWaitingResponse();
                    break;
                default:
                    break;
            }
            
        }
    }
	void Start () {
        // init runs before the handlers below are registered, so restoring a carried room does not
        // depend on them.
        this.init();

        NetManager.getInstance().registMsg(MSGType.MSGResCreateRoom, this.onMSGResCreateRoom);
        NetManager.getInstance().registMsg(MSGType.MSGResQuickJoinRoom, this.onMSGResQuickJoinRoom);
        NetManager.getInstance().registMsg(TcpLabCommon.MSGType.MSGReqInviteFriend, this.onMSGReqInviteFriend);
	}

    public void showAndBeginAni()
    {
        this.loading.showAndBeginAni();
    }

    public void hideAndStopAni()
    {
        this.loading.hideAndStopAni();
    }

    private void onMSGReqInviteFriend(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGReqInviteFriend mrif = ProtoBuf.Serializer.Deserialize<MSGReqInviteFriend>(ms);
            GlobalController.instance.msgBoxUtils.show(() => { 
                // Joining while seated needs an exit first. The invite is parked in
                // GlobalController.msgReqInviteFriend, and InRoomController sends the acceptance
                // after a successful exit reply. The second callback declines the invite.
                if (this.MHallMode == HallController.HallMode.InRoom)
                {
                    MSGSend.sendMSGReqExitRoom();
                    GlobalController.msgReqInviteFriend = mrif;
                }
                else
                {/* 自动加入房间 */
                    MSGSend.sendMSGAgreeInviteFriend(mrif.channelId, mrif.roomId, true);
                }
            }, () => { 
                /* 关闭窗口 */
                MSGSend.sendMSGAgreeInviteFriend(mrif.channelId, mrif.roomId, false);
            }, string.Format("{0} 邀请你加入房间?", mrif.myRoleName));


        }
    }

    /// <summary>
    /// Re-enables the button that quickJoinRoom disabled and hides the loading animation; the reply
    /// content is not read here.
    /// </summary>
    private void onMSGResQuickJoinRoom(object obj)
    {
        this.btn_quickJoinRoom.isEnabled  = true;
        this.hideAndStopAni();
    }

    /// <summary>
    /// On SUCCESS this enters the room and adds it to the room list; any other flag is shown as a
    /// tooltip exactly as received.
    /// </summary>
    private void onMSGResCreateRoom(object obj)
    {
        Debug.Log("onMSGResCreateRoom   " + System.DateTime.Now);
        this.hideAndStopAni();
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResCreateRoom msg = ProtoBuf.Serializer.Deserialize<MSGResCreateRoom>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                this.createRoom(msg.roomInfo);
                this.roomController.addARoom(msg.roomInfo, false);
            }
            else
            {
                MyUIToolTip.Show(msg.msgFlag);
            }
        }
    }

    /// <summary>
    /// The room tab is visible only while in a room.
    /// </summary>
    public void toWaitingChooseRoom()
    {
        this.createRoomPanel.gameObject.SetActive(false);
        this.inRoomPanel.gameObject.SetActive(false);
        this.roomPanel.gameObject.SetActive(true);
        this.roomTab.gameObject.SetActive(false);
        this.btn_back.isEnabled = true;
    }

    public void toCreatingRoom()
    {
        this.createRoomPanel.gameObject.SetActive(true);
        this.inRoomPanel.gameObject.SetActive(false);
        this.btn_back.isEnabled = false;
        this.roomTab.gameObject.SetActive(false);
    }

    public void hideCreateRoomPanel()
    {
        this.createRoomPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Records the battle mode before the create panel is shown, so the panel can read it.
    /// </summary>
    public void toMultiCreatingRoom()
    {
        this.curBattleMode = Room.BattleMode.Multi;
        this.toCreatingRoom();
    }

    /// <summary>
    /// Same as above, for single battles.
    /// </summary>
    public void toSingleCreatingRoom()
    {
        this.curBattleMode = Room.BattleMode.Single;
        this.toCreatingRoom();
    }

    public void toInRoom()
    {
        this.roomPanel.gameObject.SetActive(false);
        this.createRoomPanel.gameObject.SetActive(false);
        this.inRoomPanel.gameObject.SetActive(true);
        this.roomTab.gameObject.SetActive(true);
        this.btn_back.isEnabled = false;
    }

    private void toWaitingResponse()
    {
        this.loading.showAndBeginAni();
    }

    private void toCompleteWaitingResponse()
    {
        this.loading.hideAndStopAni();
    }

    /// <summary>
    /// Sets InRoom first. If the mode is already InRoom, the setter does nothing and only the panel
    /// contents and chat mode are refreshed.
    /// </summary>
    public void createRoom(Room room)
    {
        this.MHallMode = HallController.HallMode.InRoom;
        this.inRoomController.initAndShow(room);
        this.chatController.MChatMode = ChatController.ChatMode.Room;
    }

    /// <summary>
    /// Consumes a room and a join sound left in GlobalController by a previous scene, clearing each
    /// so it takes effect only once.
    /// </summary>
    public void init()
    {
        if (GlobalController.curRoom != null)
        {
            this.createRoom(GlobalController.curRoom);
            GlobalController.curRoom = null;
        }

        if (GlobalController.joinSound != null)
        {
            this.inRoomController.setEntranceSound(GlobalController.myInfo.Id, GlobalController.rolePlayerInfo.RoleID, GlobalController.joinSound);
            GlobalController.joinSound = null;
        }
    }

    /// <summary>
    /// Disables the button against repeat clicks, tells the server, then loads the role selection
    /// scene.
    /// </summary>
    public void exitHall()
    {
        this.btn_exitHall.isEnabled = false;
        MSGSend.sendMSGReqLeaveHall();
        Utils.asyncToLevel(Flag.chooseRoleSceneName);
    }

    /// <summary>
    /// The button stays disabled and the loading animation stays up until onMSGResQuickJoinRoom
    /// arrives.
    /// </summary>
    public void quickJoinRoom()
    {
        this.btn_quickJoinRoom.isEnabled = false;
        this.loading.showAndBeginAni();
        MSGSend.sendMSGReqQuickJoinRoom();
    }

    /* 同步内容 */
    public void syncContent()
    {
        // Sends a change request only when in a room, when the info panel shows the local player,
        // and when the local player's dress, idle motion or pet differs from the global role info.
        if(this.MHallMode != HallMode.InRoom)
        {
            return;
        }
        if(!this.playerInfoItem.isMyself())
        {
            return;
        }
        PlayerItem playItem = this.inRoomController.getMyRoleItem();
        if (playItem.roleInfo.CurrentDress != GlobalController.rolePlayerInfo.CurrentDress || playItem.roleInfo.CurrentIdleMotion != GlobalController.rolePlayerInfo.CurrentIdleMotion || playItem.roleInfo.CurrentPet != GlobalController.rolePlayerInfo.CurrentPet)
        {
            MSGSend.sendMSGReqInRoomChangeContent();
        }
    }
}
