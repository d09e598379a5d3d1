/*
 * Switches the lobby UI between mode selection, the room list, room creation and the in-room view
 * by turning a fixed set of panels on and off, and it handles the server's create-room and
 * quick-join replies. Each toX method sets every panel it touches explicitly, so what is visible
 * depends only on the last call and not on earlier state. curBattleMode records whether the player
 * came through the multiplayer path or the single path, and back() uses it to choose the screen to
 * return to. Start runs init before it registers the network handlers, so a room or entrance sound
 * left in GlobalController by an earlier scene is restored first.
 */
using System;
using System.IO;
using ProtoBuf;
using TcpLabCommon;
using UnityEngine;
using UnityEngine.UI;

public class NewHallController : MonoBehaviour
{
    public enum HallMode {
        None,
        WaitingChooseMode,
        WaitingChooseRoom,
        CreatingRoom,
        InRoom
    }
    public UIPanel modePanel;
    public UIPanel waitingroomPanel;
    public UIPanel createRoomPanel;
    public UIPanel inRoomPanel;
    public UIPanel playerInfoPanel;
    public UIPanel functionPanel;
    public TweenShowWidget multiShowPanel;

    public UIButton btn_quickJoinRoom;
    public UIButton btn_createRoom;

    HallMode mHallMode;
    public HallMode MHallMode { get { return mHallMode; } set { mHallMode = value; } }


    public NewRoomController roomController;
    public NewInRoomController inRoomController;

    /// <summary>
    /// Set to Multi by toWaitingChooseRoom and toMultiShowPanel, and to Single by
    /// toSingleShowPanel; back() does nothing for any other value.
    /// </summary>
    public Room.BattleMode curBattleMode;
    void Start () {
        init();
        NetManager.getInstance().registMsg(MSGType.MSGResCreateRoom, onMSGResCreateRoom);

        NetManager.getInstance().registMsg(MSGType.MSGResQuickJoinRoom, onMSGResQuickJoinRoom);

    }

    /// <summary>
    /// Reply to a create-room request: on SUCCESS it opens the in-room view for the returned room
    /// and adds that room to the room list; any other flag is shown to the user as a tooltip.
    /// </summary>
    void onMSGResCreateRoom(object obj)
    {
        GameDebug.Log("onMSGResCreateRoom   " + System.DateTime.Now);
        // Re-enabled before parsing, so the button is usable again whatever the reply says.
        btn_createRoom.isEnabled = true;
        // The payload is cast to MemoryStream and disposed after deserialization; a payload of any
        // other type throws InvalidCastException here.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResCreateRoom msg = Serializer.Deserialize<MSGResCreateRoom>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                // Only a created room switches to the room panel.
                toInRoom();
                createRoom(msg.roomInfo);
                roomController.addARoom(msg.roomInfo,true,false);
            }
            else
            {
                MyUIToolTip.Show(msg.msgFlag);
            }
        }
    }

    /// <summary>
    /// The quick-join reply only restores the button and stops the waiting animation that
    /// quickJoinRoom started; the message body is not read.
    /// </summary>
    void onMSGResQuickJoinRoom(object obj)
    {
        btn_quickJoinRoom.isEnabled = true;
        roomController.hideAndStopAni();
    }

    public void quickJoinRoom()
    {
        // Stays disabled until onMSGResQuickJoinRoom arrives, so repeated clicks cannot send
        // repeated requests.
        btn_quickJoinRoom.isEnabled = false;
        roomController.showAndBeginAni();
        MSGSend.sendMSGReqQuickJoinRoom();
    }

    /// <summary>
    /// Used both for a freshly created room and for a room restored by init.
    /// </summary>
    public void createRoom(Room room)
    {
        toInRoom();
        inRoomController.initAndShow(room);
    }



    public void toWaitingChooseMode()
    {
        modePanel.gameObject.SetActive(true);
        waitingroomPanel.gameObject.SetActive(false);
        multiShowPanel.gameObject.SetActive(false);
        playerInfoPanel.gameObject.SetActive(true);
        functionPanel.gameObject.SetActive(true);
        createRoomPanel.gameObject.SetActive(false);
        inRoomPanel.gameObject.SetActive(false);

    }

    public void toWaitingChooseRoom()
    {
        modePanel.gameObject.SetActive(false);
        waitingroomPanel.gameObject.SetActive(true);
        playerInfoPanel.gameObject.SetActive(false);
        functionPanel.gameObject.SetActive(false);
        createRoomPanel.gameObject.SetActive(false);
        multiShowPanel.gameObject.SetActive(false);
        inRoomPanel.gameObject.SetActive(false);
        // Entering the room list marks the session as multiplayer, so back() from a room returns
        // here.
        curBattleMode = Room.BattleMode.Multi;

    }

    /// <summary>
    /// Called by NewInRoomController after a successful exit: a multiplayer session returns to the
    /// room list, a single session to mode selection.
    /// </summary>
    public void back()
    {
        if (curBattleMode == Room.BattleMode.Multi)
        {
            toWaitingChooseRoom();
        }
        else if(curBattleMode == Room.BattleMode.Single)
        {
            toWaitingChooseMode();
        }
    }

    public void toCreatingRoom()
    {
        modePanel.gameObject.SetActive(false);
        waitingroomPanel.gameObject.SetActive(false);
        playerInfoPanel.gameObject.SetActive(false);
        functionPanel.gameObject.SetActive(false);
        createRoomPanel.gameObject.SetActive(true);
        multiShowPanel.gameObject.SetActive(false);
        inRoomPanel.gameObject.SetActive(false);
    }


    public void toMultiShowPanel()
    {
        modePanel.gameObject.SetActive(false);
        waitingroomPanel.gameObject.SetActive(false);
        playerInfoPanel.gameObject.SetActive(true);
        functionPanel.gameObject.SetActive(true);
        createRoomPanel.gameObject.SetActive(false);
        // The multiplayer panel is shown through its tween rather than SetActive, while the other
        // screens hide it by deactivating its GameObject.
        multiShowPanel.playForward();
        inRoomPanel.gameObject.SetActive(false);
        curBattleMode = Room.BattleMode.Multi;

    }

    public void toSingleShowPanel()
    {
        // The mode is set before toCreatingRoom, so a later back() returns to mode selection.
        curBattleMode = Room.BattleMode.Single;
        toCreatingRoom();

    }

    public void toInRoom()
    {
        modePanel.gameObject.SetActive(false);
        waitingroomPanel.gameObject.SetActive(false);
        playerInfoPanel.gameObject.SetActive(false);
        functionPanel.gameObject.SetActive(false);
        createRoomPanel.gameObject.SetActive(false);
        multiShowPanel.gameObject.SetActive(false);
        inRoomPanel.gameObject.SetActive(true);
    }

    public void changeRole()
    {
        Utils.asyncToLevel(Flag.chooseRoleSceneName);    
    }

    /// <summary>
    /// Consumes one-shot handoff values from GlobalController. A room saved when a game began (see
    /// NewInRoomController.onMSGResBeginGame) reopens the in-room view, and a pending join sound is
    /// queued. Each value is cleared after use, so it takes effect once.
    /// </summary>
    public void init()
    {
        if (GlobalController.curRoom != null)
        {
            createRoom(GlobalController.curRoom);
            GlobalController.curRoom = null;
        }
        if (GlobalController.joinSound != null)
        {
            // The sound is attributed to the local player's id and current role.
            inRoomController.setEntranceSound(GlobalController.myInfo.Id, GlobalController.rolePlayerInfo.RoleID, GlobalController.joinSound);
            GlobalController.joinSound = null;
        }

    }

    public void toCompetion()
    {
        MyUIToolTip.Show(Flag.funcNotOpen);
    }
}
