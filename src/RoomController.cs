/*
 * Manages the hall's room list and the flow of joining a room. Pages of rooms arrive in reply to
 * room-info requests and rebuild the grid of RoomItem entries. A join goes through requestAddRoom,
 * either directly or after a password is submitted. The join reply then switches scene, enters the
 * room here, or drops or refreshes its entry. currentRequestRoom holds the last room asked for, so
 * the reply handlers can act on it.
 */
using System.Collections.Generic;
using TcpLabCommon;
using System.Linq;
using System.IO;
using System;
using UnityEngine;

public class RoomController : MonoBehaviour
{
    public RoomItem roomItemPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;
    public HallController hallController;
    public InRoomController inRoomController;
    private List<RoomItem> ls_roomItems = new List<RoomItem>();

    public UIInput input_password;

    public UIButton btn_next;
    public UIButton btn_preview;
    public SoundUtils soundUtils;
    private Room currentRequestRoom;

    /// <summary>
    /// Handlers are registered before the first request so its reply is caught. That first request
    /// passes a list holding only -1 in place of the ids on show.
    /// </summary>
    void Start()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResJoinRoom, onMSGResJoinRoom);
        NetManager.getInstance().registMsg(MSGType.MSGResRoomsInfo, onMSGResRoomsInfo);

        List<int> lastRooms = new List<int>();
        lastRooms.Add(-1);
        MSGSend.sendMSGReqRoomsInfo(Flag.requestRoomNum, lastRooms, true);
    }

    public void reinit(List<Room> ls_rooms)
    {
        // A null or empty page is ignored, leaving the current entries on show.
        if (ls_rooms == null || ls_rooms.Count == 0)
        {
            return;
        }

        clearRoom();
        for (int i = 0; i < ls_rooms.Count; i++)
        {
            addARoom(ls_rooms[i]);
        }

        grid.Reposition();
        scrollView.ResetPosition();
    }

    public void setCurRequsetRoom(Room currentPWRoom)
    {
        this.currentRequestRoom = currentPWRoom;
    }

    public void showPWInput(Room currentPWRoom)
    {
        setCurRequsetRoom(currentPWRoom);
        input_password.isSelected = true;
    }

    /// <summary>
    /// Needs a room set by showPWInput. Empty input is ignored, and the trimmed value is stored on
    /// the room before the join request is sent.
    /// </summary>
    public void PWSumbit()
    {
        if (currentRequestRoom == null)
        {
            Debug.Log("currentPWRoom==null");
            return;
        }

        if (String.IsNullOrEmpty(input_password.value))
        {
            return;
        }

        currentRequestRoom.Password = input_password.value.Trim();
        requestAddRoom(currentRequestRoom);
    }

    public void addARoom(Room roomInfo, bool resetpos = false)
    {
        RoomItem roomItem
            = NGUITools.AddChild(grid.gameObject, roomItemPrefab.gameObject).GetComponent<RoomItem>();
        roomItem.init(roomInfo);
        ls_roomItems.Add(roomItem);
        if (resetpos)
        {
            grid.Reposition();
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// When no entry has the id, FirstOrDefault yields null, Contains fails and nothing changes.
    /// </summary>
    public void removeARoom(int roomId)
    {
        RoomItem roomItem = ls_roomItems.Where(item => item.currentRoomInfo.Id == roomId).FirstOrDefault();
        if (ls_roomItems.Contains(roomItem))
        {
            ls_roomItems.Remove(roomItem);
            NGUITools.Destroy(roomItem.gameObject);
            grid.Reposition();
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Sends the ids now on show; the final flag is true here and false in getPreviewRooms. Both
    /// page buttons stay disabled and the hall animation runs until onMSGResRoomsInfo restores
    /// them.
    /// </summary>
    public void getNextRooms()
    {
        List<int> ls_currentRooms = new List<int>();
        foreach (var item in ls_roomItems)
        {
            ls_currentRooms.Add(item.currentRoomInfo.Id);
        }

        btn_next.isEnabled = false;
        btn_preview.isEnabled = false;
        hallController.showAndBeginAni();
        MSGSend.sendMSGReqRoomsInfo(Flag.requestRoomNum, ls_currentRooms, true);
    }

    public void getPreviewRooms()
    {
        List<int> ls_currentRooms = new List<int>();
        foreach (var item in ls_roomItems)
        {
            ls_currentRooms.Add(item.currentRoomInfo.Id);
        }

        btn_next.isEnabled = false;
        btn_preview.isEnabled = false;
        hallController.showAndBeginAni();
        MSGSend.sendMSGReqRoomsInfo(Flag.requestRoomNum, ls_currentRooms, false);
    }

    public void clearRoom()
    {
        foreach (var mroom in this.ls_roomItems)
        {
            // DestroyImmediate removes entries from the grid at once, so the Reposition in reinit
            // lays out only the new entries.
            DestroyImmediate(mroom.gameObject);
        }
        ls_roomItems.Clear();
    }

    public void updateRoomNum(int roomId, int num)
    {
        RoomItem roomItem = ls_roomItems.Where(item => item.currentRoomInfo.Id == roomId).FirstOrDefault();
        roomItem.updateRoomNum(num);
    }

    public void requestAddRoom(Room room)
    {
        currentRequestRoom = room;
        hallController.showAndBeginAni();
        MSGSend.sendMSGReqJoinRoom(room.Id, room.Password);
    }

    void onMSGResRoomsInfo(object obj)
    {
        // Buttons and the animation are restored whatever the outcome. Only a "SUCCESS" flag
        // rebuilds the list; any other flag is logged.
        btn_next.isEnabled = true;
        btn_preview.isEnabled = true;

        hallController.hideAndStopAni();
        using (MemoryStream stream = (MemoryStream)obj)
        {
            MSGResRoomsInfo msg = ProtoBuf.Serializer.Deserialize<MSGResRoomsInfo>(stream);
            if (msg.msgFlag == "SUCCESS")
            {
                reinit(msg.lsRoom);
            }
            else
            {
                Debug.Log(msg.msgFlag);
            }
        }
    }

    void onMSGResJoinRoom(object obj)
    {
        hallController.hideAndStopAni();
        using (MemoryStream stream = (MemoryStream)obj)
        {
            MSGResJoinRoom mrjr = ProtoBuf.Serializer.Deserialize<MSGResJoinRoom>(stream);
            switch (mrjr.msgFlag)
            {
                case "SUCCESS":
                    // A room on another channel is stored in GlobalController with its channel and
                    // join sound, and the hall scene loads asynchronously. On the current channel
                    // the room is created in the hall, its entry is refreshed and the entrance
                    // sound is set.
                    if (GlobalController.channelConfigModel.Id != mrjr.channelId)
                    {
                        ChannelConfigModel nextChannel = Utils.channelConfigs.ChannelConfigModel.Where(item => item.Id == mrjr.channelId).FirstOrDefault();
                        GlobalController.channelConfigModel = nextChannel;
                        GlobalController.curRoom = mrjr.roomInfo;
                        GlobalController.joinSound = mrjr.joinSound;
                        Utils.asyncToLevel(Flag.HallSceneName);
                    }
                    else
                    {
                        hallController.createRoom(mrjr.roomInfo);
                        updateRoom(mrjr.roomInfo);
                        inRoomController.setEntranceSound(GlobalController.myInfo.Id, GlobalController.rolePlayerInfo.RoleID, mrjr.joinSound);
                    }
                    break;
                case "房间不存在":
                    // Removes the entry for the room last requested, relying on currentRequestRoom
                    // set by requestAddRoom.
                    removeARoom(currentRequestRoom.Id);
                    MyUIToolTip.Show("房间不存在");
                    break;
                default:
                    { 
                        // Any other flag is shown as a tooltip, and the entry is refreshed when
                        // the reply carries room info.
                        MyUIToolTip.Show(mrjr.msgFlag);
                        if (mrjr.roomInfo != null)
                        {
                            updateRoom(mrjr.roomInfo);
                        }
                    }
                    break;
            }
        }
    }
    public void updateRoom(Room room)
    {
        RoomItem roomItem = ls_roomItems.Where(item => item.currentRoomInfo.Id == room.Id).FirstOrDefault();
        if (roomItem != null)
        {
            roomItem.updateRoom(room, false);
        }
    }

    public enum JoinRoomState { None, Requesting, Complete }
}
