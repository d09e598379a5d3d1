/*
 * Drives the in-room screen: it keeps the current Room, fills the header labels and the map
 * picture, and hands the player seats to NewPlayerItemsController. The server messages registered
 * in Start change this state. A room refresh replaces roomInfo entirely, a prepare reply toggles
 * one seat, a begin-game reply loads the match scene, and an exit reply clears the local seat and
 * sends the hall back. Entrance sounds are queued on SoundUtils and played when its completion
 * event returns with this controller as the origin. Requests go out through MSGSend, and the begin
 * and exit buttons stay disabled until the matching reply re-enables them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ProtoBuf;
using TcpLabCommon;
using UnityEngine;

public class NewInRoomController : MonoBehaviour {

    public Room roomInfo;

    public UILabel label_index;
    public UILabel label_roomName;
    public UILabel label_mode;
    public UILabel label_modeDes;
    public UILabel label_mapName;
    public UITexture texture_map;

    public UIButton btn_exitRoom;

    public NewHallController hallController;
    public ChatController chatController;
    public ChatSendController roomChatController;
    public SoundUtils soundUtils;

    public  UIPanel coverPanel;
    public NewPlayerItemsController playerItemsController;

    public NewRoomController roomController;

    public UIButton btn_begin;

    void Start () {

        NetManager.getInstance().registMsg(MSGType.MSGRefreshRoom, onMSGRefreshRoom);
        NetManager.getInstance().registMsg(MSGType.MSGResPrepare, onMSGResPrepare);
        NetManager.getInstance().registMsg(MSGType.MSGResBeginGame, onMSGResBeginGame);
        NetManager.getInstance().registMsg(MSGType.MSGResExitRoom, onMSGResExitRoom);
        NetManager.getInstance().registMsg(MSGType.MSGReqKickPlayer, onMSGReqKickPlayer);
        // Subscribed here and removed in OnDestroy; removing a newly constructed delegate works
        // because delegate equality compares the target and the method.
        soundUtils.sound_completeEvent += new EventHandler<MotionEventArgs>(soundUtils_soundqueue_completeEvent);
	}

    void OnDestroy()
    {
        soundUtils.sound_completeEvent -= new EventHandler<MotionEventArgs>(soundUtils_soundqueue_completeEvent);
    }

    void soundUtils_soundqueue_completeEvent(object sender, MotionEventArgs e)
    {
        // Only sounds that setEntranceSound queued on this instance are played; the sender carries
        // the AudioClip.
        if (!e.Origin.Equals(this))
        {
            return;
        }
        AudioClip clip = sender as AudioClip;
        AudioManager.playSound(clip);
    }
   

    /// <summary>
    /// A kicked player leaves room chat for hall chat, loses the room chat history and is told why;
    /// the deserialized message fields are not used.
    /// </summary>
    void onMSGReqKickPlayer(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGReqKickPlayer msg = Serializer.Deserialize<MSGReqKickPlayer>(ms);
            if (chatController.MChatMode == ChatController.ChatMode.Room)
            {
                chatController.MChatMode = ChatController.ChatMode.Hall;
            }
            roomChatController.ClearRoomMsg();
            MyUIToolTip.Show(Flag.beKicked);
        }
    }

    void onMSGResExitRoom(object obj)
    {
        btn_exitRoom.isEnabled = true;
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResExitRoom msg = Serializer.Deserialize<MSGResExitRoom>(ms);
            // On success the seats are cleared, the hall returns to the previous screen and the
            // room list is updated. A friend invitation that was waiting is then accepted, now
            // that the player is out of the room.
            if (msg.msgFlag == "SUCCESS")
            {
                 playerItemsController.reset();
                hallController.back(); 
                updateLeaveRoom();
                if (GlobalController.msgReqInviteFriend != null)
                {
                    coverPanel.gameObject.SetActive(true);
                    MSGSend.sendMSGAgreeInviteFriend(GlobalController.msgReqInviteFriend.channelId, GlobalController.msgReqInviteFriend.roomId,true);
                    GlobalController.msgReqInviteFriend = null;
                }
            }else{
                // A failed exit discards any pending invitation.
                GlobalController.msgReqInviteFriend = null;
                GameDebug.Log(msg.msgFlag);
            }
        }
    }

    /// <summary>
    /// Replaces the local player's entry (the first match only) with an empty RolePlayerInfo. The
    /// room is then removed from the list if Utils.getRoomPlayerNums reports zero and the room was
    /// not system-created; otherwise the list entry is refreshed.
    /// </summary>
    void updateLeaveRoom()
    {
        for (int i = 0; i < roomInfo.PlayInfos.Length; i++)
        {
            if(Utils.isMyself(roomInfo.PlayInfos[i].PlayerID))
            {
                roomInfo.PlayInfos[i] = new RolePlayerInfo();
                break;
            }
        }
        if (Utils.getRoomPlayerNums(roomInfo, false) == 0 && !roomInfo.IsSysCre)
        {
            roomController.removeARoom(roomInfo.Id);
        }
        else
        {
            roomController.updateRoom(roomInfo);
        }
    }

    void onMSGRefreshRoom(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGRefreshRoom msg = Serializer.Deserialize<MSGRefreshRoom>(ms);

            // The server's room replaces the local copy, so later reads in isFull, updateLeaveRoom
            // and the begin-game handler use the refreshed seats.
            roomInfo = msg.room;
            roomController.updateRoom(roomInfo);

            playerItemsController.init(msg.room.PlayInfos,msg.room.MGameMode);

            // On a join, the entrance sound belongs to the joining player, whom this looks up in
            // the new seat list by operatePlayerId.
            if (msg.isjoin)
            {
                RolePlayerInfo rpi = roomInfo.PlayInfos.Where(item => item.PlayerID == msg.operatePlayerId).FirstOrDefault();
                setEntranceSound(msg.operatePlayerId, rpi.RoleID, msg.joinSound);
            }
        }
    }

    public void setEntranceSound(string playerId,string roleId,string entranceSound)
    {
        soundUtils.setQueueSound(new MotionEventArgs() { PlayerId = playerId, RoleId = roleId, BundleName = Utils.getSound(entranceSound, "入场音", string.Empty), Origin = this });
    }

    /// <summary>
    /// A seat counts as empty if it is null or has an empty PlayerID. The room is full only when no
    /// seat is empty, so an empty PlayInfos array also reports full.
    /// </summary>
    public bool isFull()
    {
        foreach (RolePlayerInfo item in roomInfo.PlayInfos)
        {
            if (item == null || string.IsNullOrEmpty(item.PlayerID))
            {
                return false;
            }
        }
        return true;
    }

    public bool isContainsPlayer(string playerId)
    {
        foreach (RolePlayerInfo item in roomInfo.PlayInfos)
        {
            if (item != null && item.PlayerID == playerId )
            {
                return true;
            }
        }
        return false;
    }

    void onMSGResPrepare(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResPrepare msg = Serializer.Deserialize<MSGResPrepare>(ms);

            // Updates the named player's ready mark and rebuilds the begin/prepare button through
            // NewPlayerItemsController.initReadyState.
            playerItemsController.initReadyState(msg.playerId, msg.isPrepare);
           
            if (msg.playerId == GlobalController.myInfo.Id)
            {
            }
        }
    }

    /// <summary>
    /// Stores the room and fills the labels and seats at once; the map texture loads through a
    /// coroutine and appears later.
    /// </summary>
    public void initAndShow(Room roomInfo)
    {
        this.roomInfo = roomInfo;
        label_index.text = Utils.getFormatRoomIndex(roomInfo.Id);
        label_roomName.text = roomInfo.Name;
        label_mode.text = GameConfig.getNameByGameMode(roomInfo.MGameMode);
        label_modeDes.text = Utils.getFormatDesByMode(roomInfo.MGameMode);
        MapConfigModel map = Utils.getMapConfigById(roomInfo.MapId);

        string mapName = Utils.getMapPicNameById(roomInfo.MapId);
        StartCoroutine(setMap(mapName));

        label_mapName.text = map.Name;
        playerItemsController.init(roomInfo.PlayInfos,roomInfo.MGameMode);
    }

    /// <summary>
    /// Loads mapName plus ".png" from the platform maps folder through WWW, assigns the texture
    /// once the request finishes, then disposes the request.
    /// </summary>
    IEnumerator setMap(string mapName)
    {
        string filePath = Path.Combine(Utils.getPlatformPath("maps"), mapName + ".png");
        WWW www = new WWW(filePath);
        yield return www;
        texture_map.mainTexture = www.texture;
        www.Dispose();
    }


    public NewPlayerItem getMyRoleItem()
    {
        return playerItemsController.playItems.Where(item1 => Utils.isMyself(item1.roleInfo.PlayerID)).FirstOrDefault();
    }

    



    /// <summary>
    /// One button serves both roles. The room owner sends begin-game only when canStartGame allows
    /// it, and the button stays disabled until onMSGResBeginGame. Any other player sends the
    /// inverse of their current ready flag, so a player who is ready sends false to cancel.
    /// </summary>
    public void sendChangePrepare()
    {
        if (roomInfo.RoomOwnerID == GlobalController.myInfo.Id)
        {
            if (playerItemsController.canStartGame())
            {
                MSGSend.sendMSGReqBeginGame();
                btn_begin.isEnabled = false;
            }
           
        }
        else
        {
            MSGSend.sendMSGReqPrepare(!playerItemsController.isPrepare());
        }
    }

    void onMSGResBeginGame(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            // Re-enabled before parsing, so after a failed start the owner can try again.
            btn_begin.isEnabled = true;
            MSGResBeginGame msg = Serializer.Deserialize<MSGResBeginGame>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                GlobalController.gameInfo = msg.gameInfo;

                string sceneName = Utils.getSceneNameByMapID(msg.gameInfo.MapID);

                Utils.asyncToLevel(sceneName);

                // Stored so that NewHallController.init reopens this room the next time it starts.
                // The ready flags are reset so that only AI players begin ready.
                GlobalController.curRoom = roomInfo;

                foreach (var item in GlobalController.curRoom.PlayInfos)
                {
                    item.IsPrepare = item.IsAI;
                }

            }
            else
            {
                GameDebug.Log(msg.msgFlag);
            }
        }
    }

    public void exitRoom()
    {
        // Stays disabled until onMSGResExitRoom re-enables it.
        btn_exitRoom.isEnabled = false;

        MSGSend.sendMSGReqExitRoom();
    }


}
