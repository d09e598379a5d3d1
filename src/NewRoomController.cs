/*
 * Runs the room lobby list: it asks the server for a page of rooms, shows each room as a
 * NewRoomItem card in a grid, and lets the player page, search by room number and ask to join.
 * Each request goes out through MSGSend and starts the loading animation. The handlers registered
 * in Start stop that animation, re-enable the buttons and then rebuild or update the cards.
 * ls_roomItems holds only the cards of the main grid, so updates, removals and paging ids never
 * touch the single search result shown in grid_searchRoom. A card click calls requestAddRoom,
 * which records the room so that a failed join can remove its card.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class NewRoomController : MonoBehaviour
{
    public UIButton btn_next;
    public UIButton btn_preview;
    public UIButton btn_searchRoom;
    public UIGrid grid;
    public UIGrid grid_searchRoom;
    public UIButton btn_search;
    public UIButton btn_close;
    public UIInput input_searchRoom;
    public NewHallController hallController;
    public NewRoomItem roomItemPrefab;
    public NGUIAniController loading;
    /// <summary>
    /// Holds only the cards in the main grid; search results are never added here.
    /// </summary>
    List<NewRoomItem> ls_roomItems = new List<NewRoomItem>();
    /// <summary>
    /// Set by requestAddRoom and read when the join reply says the room no longer exists.
    /// </summary>
    private Room currentRequestRoom;

    void Start()
    {
        //注册事件
        NetManager.getInstance().registMsg(TcpLabCommon.MSGType.MSGResJoinRoom, onMSGResJoinRoom);
        NetManager.getInstance().registMsg(TcpLabCommon.MSGType.MSGResRoomsInfo, onMSGResRoomsInfo);
        NetManager.getInstance().registMsg(TcpLabCommon.MSGType.MSGResSearchRoom, onMSGResSearchRoom);
        
        //初始化房间
        List<int> lastRooms = new List<int>();
        // The first request sends a one-element list holding -1 instead of the ids of shown rooms,
        // because no cards exist yet; the handlers are registered above so this reply is caught.
        lastRooms.Add(-1);
        MSGSend.sendMSGReqRoomsInfo(Flag.requestRoomNum, lastRooms,true);
    }

    public void updateRoom(Room room)
    {
        // Matches by room id among the main-grid cards only; a room that is not on the current
        // page is ignored.
        NewRoomItem realNewRoomItem = ls_roomItems.Where(item => item.currentRoomInfo.Id == room.Id).FirstOrDefault();
        if (realNewRoomItem != null)
        {
            realNewRoomItem.updateRoom(room);
        }
    }

    /// <summary>
    /// 请求加入房间反馈
    /// </summary>
    /// <param name="obj"></param>
    private void onMSGResJoinRoom(object obj)
    {
        // The loading animation started by requestAddRoom is stopped before the reply is read,
        // whatever the outcome.
        hideAndStopAni();
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResJoinRoom msg = ProtoBuf.Serializer.Deserialize<MSGResJoinRoom>(ms);
            switch (msg.msgFlag)
            {
                case "SUCCESS":
                    //无需从hall重新获取房间列表
                    //开始动画关闭房间大厅
                    //打开房间内界面
                    hallController.createRoom(msg.roomInfo);
                    updateRoom(msg.roomInfo);
                    hallController.inRoomController.setEntranceSound(GlobalController.myInfo.Id, GlobalController.rolePlayerInfo.RoleID, msg.joinSound);
                    break;
                case "房间不存在":
                    //移除不存在房间
                    removeARoom(currentRequestRoom.Id);
                    MyUIToolTip.Show("房间不存在");
                    break;
                default:
                    //输出通知信息
                    MyUIToolTip.Show(msg.msgFlag);
                    if (msg.roomInfo != null)
                    {
                        updateRoom(msg.roomInfo);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 获取房间信息
    /// </summary>
    /// <param name="obj"></param>
    private void onMSGResRoomsInfo(object obj)
    {
        // Both paging buttons are re-enabled on every reply, success or not, because getNextRooms
        // and getPreviewRooms disable them while waiting.
        btn_next.isEnabled = true;
        btn_preview.isEnabled = true;
        hideAndStopAni();
        using (MemoryStream ms = (MemoryStream)obj)
        {            
            MSGResRoomsInfo msg = ProtoBuf.Serializer.Deserialize<MSGResRoomsInfo>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                // A successful reply replaces the page; reinit keeps the old page when the list is
                // empty.
                reinit(msg.lsRoom);
                return;
            }
            GameDebug.Log(msg.msgFlag);
        }
    }

    /// <summary>
    /// 搜索房间反馈
    /// </summary>
    /// <param name="obj"></param>
    private void onMSGResSearchRoom(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            // Re-enabled here because requestSearchRoom disables it until the reply arrives.
            btn_searchRoom.isEnabled = true;
            hideAndStopAni();
            MSGResSearchRoom msg = ProtoBuf.Serializer.Deserialize<MSGResSearchRoom>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                Room room = msg.roomInfo;
                // A success reply with no room means no room has that number.
                if (room == null)
                {
                    MyUIToolTip.Show(Flag.roomIsNotExist);
                    return;
                }
                //显示关闭搜索界面
                while (grid_searchRoom.transform.childCount>0)
                {
                    DestroyImmediate(grid_searchRoom.transform.GetChild(0).gameObject);
                }
                showCloseUI();
                // search=true puts the card in grid_searchRoom and keeps it out of ls_roomItems.
                addARoom(room, false, true);
            }
            GameDebug.Log(msg.msgFlag);
        }
    }

    /// <summary>
    /// 显示关闭查找界面
    /// </summary>
    public void showCloseUI()
    {
        grid.gameObject.SetActive(false);
        grid_searchRoom.gameObject.SetActive(true);
        btn_search.gameObject.SetActive(false);
        btn_close.gameObject.SetActive(true);
    }

    /// <summary>
    /// 查找房间界面
    /// </summary>
    public void showSearchUI()
    {
        // Clears the typed number and brings back the main grid and the search button.
        input_searchRoom.value = string.Empty;
        grid.gameObject.SetActive(true);
        grid_searchRoom.gameObject.SetActive(false);
        btn_search.gameObject.SetActive(true);
        btn_close.gameObject.SetActive(false);


    }

    public void reinit(List<Room> ls_rooms)
    {
        // A null or empty list returns before anything is cleared, so the shown page stays as it
        // was.
        if (ls_rooms == null || ls_rooms.Count == 0)
        {
            return;
        }
        clearRoom();
        for (int i = 0; i < ls_rooms.Count; i++)
        {
            // Cards are added without repositioning, and the grid is laid out once after the loop.
            addARoom(ls_rooms[i],false);
        }
        grid.Reposition();
    }

    /// <summary>
    /// 清理ui上的房间
    /// </summary>
    public void clearRoom()
    {
        foreach (NewRoomItem rmi in ls_roomItems)
        {
            DestroyImmediate(rmi.gameObject);//立即重绘ui界面，防止nguigrid重排序4号玩家报空
        }
        ls_roomItems.Clear();
    }

    /// <summary>
    /// 添加房间
    /// </summary>
    /// <param name="roomInfo"></param>
    public void addARoom(Room roomInfo, bool resetpos = false, bool search = false)
    {
        GameObject gridParent = search ? grid_searchRoom.gameObject : grid.gameObject;
        NewRoomItem room = NGUITools.AddChild(gridParent, roomItemPrefab.gameObject).GetComponent<NewRoomItem>();
        room.init(roomInfo);
        if (!search)
        {
            ls_roomItems.Add(room);
        }
        // resetpos repositions only the main grid, even for a search card.
        if (resetpos)
        {
            grid.Reposition();
        }
    }

    /// <summary>
    /// 获得下一页房间，需要传入当前显示的房间ID
    /// </summary>
    public void getNextRooms()
    {
        List<int> ls_currentRooms = new List<int>();
        foreach (NewRoomItem room in ls_roomItems)
        {
            ls_currentRooms.Add(room.currentRoomInfo.Id);
        }
        // Both paging buttons stay disabled until onMSGResRoomsInfo re-enables them.
        btn_next.isEnabled = false;
        btn_preview.isEnabled = false;
        showAndBeginAni();
        // Sends the ids currently shown so the server can work out the following page; true asks
        // for the next page.
        MSGSend.sendMSGReqRoomsInfo(Flag.requestRoomNum,ls_currentRooms, true);
    }

    /// <summary>
    /// 获取上一页房间，需要传入当前显示的房间ID
    /// </summary>
    public void getPreviewRooms()
    {
        List<int> ls_currentRooms = new List<int>();
        foreach (NewRoomItem room in ls_roomItems)
        {
            ls_currentRooms.Add(room.currentRoomInfo.Id);
        }
        btn_next.isEnabled = false;
        btn_preview.isEnabled = false;
        showAndBeginAni();
        // Same request as getNextRooms, but false asks for the page before the shown ids.
        MSGSend.sendMSGReqRoomsInfo(Flag.requestRoomNum,ls_currentRooms, false);
    }

    public void removeARoom(int roomId)
    {
        NewRoomItem room = ls_roomItems.Where(item => item.currentRoomInfo.Id == roomId).FirstOrDefault();
        // FirstOrDefault returns null for an unknown id, and Contains(null) is false, so in that
        // case nothing changes.
        if (ls_roomItems.Contains(room))
        {
            ls_roomItems.Remove(room);
            NGUITools.Destroy(room.gameObject);
            grid.Reposition();
        }
    }

    public void requestAddRoom(Room room)
    {
        currentRequestRoom = room;
        showAndBeginAni();
        // The room's own password is sent together with its id.
        MSGSend.sendMSGReqJoinRoom(room.Id,room.Password);
    }

    public void requestSearchRoom()
    {
        // An empty box is ignored silently; text that is not an integer shows a tooltip instead.
        if (string.IsNullOrEmpty(input_searchRoom.value))
        {
            return;
        }
        int roomId=0;
        if (!int.TryParse(input_searchRoom.value,out roomId))
        {
            MyUIToolTip.Show(Flag.inputRoomNum);
            return;
        }
        btn_searchRoom.isEnabled = false;
        MSGSend.sendMSGReqSearchRoom(roomId);
        showAndBeginAni();

    }
    public void showAndBeginAni()
    {
        loading.showAndBeginAni();
    }
    public void hideAndStopAni()
    {
        loading.hideAndStopAni();
    }
}



/// <summary>
/// 房间数据控制器
/// </summary>
public class NewRoomItem : MonoBehaviour
{
    public UILabel label_index;
    public UILabel label_name;
    public UILabel label_mode;
    public UILabel label_state;
    public UILabel label_nums;
    public UILabel label_mapName;
    public UISprite sprite_headphoto;
    /// <summary>
    /// Room data last given to init; the controller matches cards by its Id. updateRoom refreshes
    /// the labels but does not replace this field.
    /// </summary>
    public Room currentRoomInfo;
    private NewRoomController mRoomController;
    public NewRoomController MRoomController
    {
        get
        {
            // Found once in the parent chain and then cached, so the card must sit under the
            // controller's hierarchy.
            if (mRoomController == null)
            {
                mRoomController = gameObject.GetComponentInParent<NewRoomController>();
            }
            return mRoomController;
        }
    }

    /// <summary>
    /// 根据房间信息加载该房间
    /// </summary>
    /// <param name="currentRoomInfo"></param>
    public void init(Room currentRoomInfo)
    {
        this.currentRoomInfo = currentRoomInfo;
        // Static labels are set here; player count, state and leader portrait come from updateRoom
        // so that later updates reuse the same code.
        label_index.text = Utils.getFormatRoomIndex(currentRoomInfo.Id);
        label_name.text = currentRoomInfo.Name;
        label_mode.text = GameConfig.getNameByGameMode(currentRoomInfo.MGameMode);
        MapConfigModel mapconfig = Utils.getMapConfigById(currentRoomInfo.MapId);
        label_mapName.text = "地图:"+mapconfig.Name;
        updateRoom(currentRoomInfo);

        for (int i = 0; i < currentRoomInfo.PlayInfos.Length; i++)
        {
            if (currentRoomInfo.PlayInfos[i].IsLeader)
            {
                sprite_headphoto.spriteName = "h_" + currentRoomInfo.PlayInfos[i].RoleID;
                break;
            }
        }
    }   

    /// <summary>
    /// NGUI sends OnClick to the card's collider object; a click asks to join this room.
    /// </summary>
    void OnClick()
    {
        MRoomController.requestAddRoom(currentRoomInfo);
    }

    public void updateRoom(Room room)
    {
        int curNum=Utils.getRoomPlayerNums(room, true);
        MapConfigModel mapConfig = Utils.getMapConfigById(room.MapId);
        // Shows occupied seats over capacity; for example, 3 players on a map with MaxPersonNum 8
        // reads 3/8.
        label_nums.text = string.Format("{0}/{1}", curNum, mapConfig.MaxPersonNum);
        label_state.text = GameConfig.getStateByRoomMode(room.MRoomState);
        // The portrait is the first leader's role, using sprite h_ plus RoleID; with no leader the
        // previous sprite stays.
        for (int i = 0; i < room.PlayInfos.Length; i++)
        {
            if (room.PlayInfos[i].IsLeader)
            {
                sprite_headphoto.spriteName = "h_" + room.PlayInfos[i].RoleID;
                break;
            }
        }

    }
}
