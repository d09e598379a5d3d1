/*
 * Runs the in-room panel. initAndShow fills the room labels and player slots from a Room, and the
 * server handlers registered in Start keep roomInfo and the slots in step on refresh, ready,
 * begin, exit, kick and appearance changes. Entrance sounds go through the shared SoundUtils queue
 * tagged with this controller as Origin. Leaving, by exit reply or by kick, returns the hall to
 * WaitingChooseRoom and switches room chat back to the hall. A successful exit also sends any
 * invite HallController parked while the player was seated.
 */
using System;
using System.Linq;
using UnityEngine;

using System.IO;
using ProtoBuf;
using TcpLabCommon;

public class InRoomController : MonoBehaviour {
    public Room roomInfo;
    public UILabel label_index;
    public UILabel label_roomName;
    public UISprite sprite_gamemode;
    public UILabel label_mode;
    public UILabel label_mapName;
    public UILabel label_size;
    public UILabel label_money;
    public UILabel label_description;
    public UISprite sprite_map;
    public UISprite sprite_lock;
    public UIButton btn_exitRoom;
    public HallController hallController;
    public ChatController chatController;
    public ChatSendController roomChatController;
    public SoundUtils soundUtils;
    public UIPanel coverPanel;

    public PlayerItemsController playerItemsController;
    public RoomController roomController;

	// Use this for initialization
	void Start () {
        NetManager.getInstance().registMsg(MSGType.MSGRefreshRoom, this.onMSGRefreshRoom);
        NetManager.getInstance().registMsg(MSGType.MSGResPrepare, this.onMSGResPrepare);
        NetManager.getInstance().registMsg(MSGType.MSGResBeginGame, this.onMSGResBeginGame);
        NetManager.getInstance().registMsg(MSGType.MSGResExitRoom, this.onMSGResExitRoom);
        NetManager.getInstance().registMsg(MSGType.MSGReqKickPlayer, this.onMSGReqKickPlayer);
        NetManager.getInstance().registMsg(MSGType.MSGResInRoomChangeContent, this.onMSGResInRoomChangeContent);
        // OnDestroy unsubscribes with a new but equal delegate; delegates built from the same
        // method and target compare equal, so the removal matches.
        this.soundUtils.sound_completeEvent += new EventHandler<MotionEventArgs>(soundUtils_soundqueue_completeEvent);
	}

    void OnDestroy()
    {
        this.soundUtils.sound_completeEvent -= new EventHandler<MotionEventArgs>(soundUtils_soundqueue_completeEvent);
    }

    void soundUtils_soundqueue_completeEvent(object sender, MotionEventArgs e)
    {
        // The sound queue is shared, so clips queued by other listeners are skipped by comparing
        // Origin to this controller.
        if(!e.Origin.Equals(this))
        {
            return;
        }
        AudioClip audioClip = sender as AudioClip;
        AudioManager.playSound(audioClip);
    }

    private void onMSGReqKickPlayer(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGReqKickPlayer msg = ProtoBuf.Serializer.Deserialize<MSGReqKickPlayer>(ms);
            // Chat leaves room mode only if it is in room mode, so any other chat view is kept.
            if (this.chatController.MChatMode == ChatController.ChatMode.Room)
            {
                this.chatController.MChatMode = ChatController.ChatMode.Hall;
            }
            this.hallController.MHallMode = HallController.HallMode.WaitingChooseRoom;
            this.roomChatController.ClearRoomMsg();
            MyUIToolTip.Show(Flag.beKicked);
        }
    }

    private void onMSGResInRoomChangeContent(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResInRoomChangeContent mr = ProtoBuf.Serializer.Deserialize<MSGResInRoomChangeContent>(ms);
            // Updates only the slot of the player named in the reply.
            PlayerItem playItem = this.playerItemsController.getPlayerItem(mr.playerId);
            playItem.updateRoleInfo(mr.currentDress, mr.currentIdleMotion, mr.currentPet);
        }
    }

    private void onMSGResExitRoom(object obj)
    {
        // Re-enabled before parsing, so the player can retry after a failed exit.
        this.btn_exitRoom.isEnabled = true;
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResExitRoom mrer = ProtoBuf.Serializer.Deserialize<MSGResExitRoom>(ms);
            if (mrer.msgFlag == "SUCCESS")
            {
                if (this.chatController.MChatMode == ChatController.ChatMode.Room)
                {
                    this.chatController.MChatMode = ChatController.ChatMode.Hall;
                    /* 清空未阅数 */
                    this.roomChatController.noLookController.resetNoLookNum();
                    
                }
                this.updateLeaveRoom();
                this.hallController.MHallMode = HallController.HallMode.WaitingChooseRoom;
                this.roomChatController.ClearRoomMsg();

                // An invite parked by HallController while seated is accepted now that the room
                // was left; the cover panel is shown while the join is pending.
                if(GlobalController.msgReqInviteFriend != null)
                {
                    this.coverPanel.gameObject.SetActive(true);
                    MSGSend.sendMSGAgreeInviteFriend(GlobalController.msgReqInviteFriend.channelId, GlobalController.msgReqInviteFriend.roomId, true);
                    GlobalController.msgReqInviteFriend = null;
                }
            }
            else
            {
                // On failure the parked invite is dropped, so it is not sent on a later exit.
                GlobalController.msgReqInviteFriend = null;
                Debug.Log(mrer.msgFlag);
            }
        }
    }

    /// <summary>
    /// Blanks the first slot that belongs to the local player, then removes the room from the list
    /// if no players remain, or pushes the updated room otherwise. For example, leaving a room
    /// where only the local player sat gives a count of 0, so the room is removed.
    /// </summary>
    private void updateLeaveRoom()
    {
        for (int i = 0; i < this.roomInfo.PlayInfos.Length; i++)
        {
            if (Utils.isMyself(roomInfo.PlayInfos[i].PlayerID))
            {
                roomInfo.PlayInfos[i] = new RolePlayerInfo();
                break;
            }
        }

        if (Utils.getRoomPlayerNums(this.roomInfo, false) == 0)
        {
            this.roomController.removeARoom(this.roomInfo.Id);
        }
        else
        {
            this.roomController.updateRoom(this.roomInfo);
        }
    }

    /// <summary>
    /// Replaces roomInfo with the server's copy and redraws it. When the message marks a join, it
    /// queues the entrance sound of the player named by operatePlayerId.
    /// </summary>
    private void onMSGRefreshRoom(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGRefreshRoom msg = ProtoBuf.Serializer.Deserialize<MSGRefreshRoom>(ms);
            this.roomInfo = msg.room;
            this.roomController.updateRoom(roomInfo);
            this.playerItemsController.init(msg.room.PlayInfos);
            if (msg.isjoin)
            {
                RolePlayerInfo rpi = this.roomInfo.PlayInfos.Where(item => item.PlayerID == msg.operatePlayerId).FirstOrDefault();
                this.setEntranceSound(msg.operatePlayerId, rpi.RoleID, msg.joinSound);
            }
        }
    }

    /// <summary>
    /// The ids and Origin travel with the sound through the queue, so the completion handler can
    /// tell which sounds are this controller's.
    /// </summary>
    public void setEntranceSound(string playerId, string roleId, string entranceSound)
    {
        this.soundUtils.setQueueSound(new MotionEventArgs() { PlayerId = playerId, RoleId = roleId, BundleName = Utils.getSound(entranceSound, "入场音", string.Empty), Origin = this });
    }

    /// <summary>
    /// A slot counts as empty when it is null or has an empty PlayerID; a room with no slots counts
    /// as full.
    /// </summary>
    public bool isFull()
    {
        foreach (RolePlayerInfo rpi in this.roomInfo.PlayInfos)
        {
            if (rpi == null || string.IsNullOrEmpty(rpi.PlayerID))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Null slots are skipped.
    /// </summary>
    public bool isContainsPlayer(string playerId)
    {
        foreach (RolePlayerInfo rpi in this.roomInfo.PlayInfos)
        {
            if (rpi != null && rpi.PlayerID == playerId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Updates the ready mark. When the reply is about the local player, it ends the
    /// WaitingResponse state set by sendChangePrepare.
    /// </summary>
    private void onMSGResPrepare(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResPrepare mrp = ProtoBuf.Serializer.Deserialize<MSGResPrepare>(ms);
            playerItemsController.initReadyState(mrp.playerId, mrp.isPrepare);
            if (mrp.playerId == GlobalController.myInfo.Id)
            {
                playerItemsController.MoperateState = PlayerItemsController.operateState.Complete;
            }
        }
    }

    /// <summary>
    /// The lock icon is shown only when the room has a password; map name, size, description and
    /// picture come from the map config looked up by MapId.
    /// </summary>
    public void initAndShow(Room roomInfo)
    {
        this.roomInfo = roomInfo;
        this.label_index.text =  Utils.getFormatRoomIndex(roomInfo.Id);
        this.label_roomName.text = roomInfo.Name;
        this.sprite_gamemode.spriteName = GameConfig.getPicNameByGameMode(roomInfo.MGameMode);
        this.label_mode.text = Utils.getFormatDesByMode(roomInfo.MGameMode);
        MapConfigModel mcm = Utils.getMapConfigById(roomInfo.MapId);
        this.sprite_lock.gameObject.SetActive( !string.IsNullOrEmpty(roomInfo.Password));
        this.label_mapName.text = mcm.Name;
        this.label_size.text = string.Format("大小:{0}", mcm.Step);
        this.label_money.text = string.Format("加倍球数量:{0}", roomInfo.TimeSphereNum);
        this.label_description.text = string.Format("描述:{0}", mcm.Description);
        sprite_map.atlas = Utils.mapAltas;
        sprite_map.spriteName = mcm.Pic_Name;
        this.playerItemsController.init(roomInfo.PlayInfos);
    }

    public PlayerItem getMyRoleItem()
    {
        return this.playerItemsController.playItems.Where(item => Utils.isMyself(item.roleInfo.PlayerID)).FirstOrDefault();
    }

    /// <summary>
    /// The owner sends a begin request only when canStartGame allows it. Other players send the
    /// opposite of their current ready state and wait in WaitingResponse until onMSGResPrepare.
    /// </summary>
    public void sendChangePrepare()
    {
        /* 是不是房主 */
        if (roomInfo.RoomOwnerID == GlobalController.myInfo.Id)
        {
            /* 刚开始游戏 */
            if (playerItemsController.canStartGame())
            {
                MSGSend.sendMSGReqBeginGame();
            }
        }
        else
        {
            playerItemsController.MoperateState = PlayerItemsController.operateState.WaitingResponse;
            MSGSend.sendMSGReqPrepare(!playerItemsController.isPrepare());
        }
    }

    /// <summary>
    /// On success this stores the game info, starts loading the map's scene and keeps the room in
    /// GlobalController.curRoom, so HallController.init can reopen it later. Each slot's ready flag
    /// is reset to its IsAI value, so AI slots stay ready and humans must ready again. On failure
    /// the operate state returns to Complete.
    /// </summary>
    private void onMSGResBeginGame(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResBeginGame mrbg = ProtoBuf.Serializer.Deserialize<MSGResBeginGame>(ms);
            if (mrbg.msgFlag == "SUCCESS")
            {
                GlobalController.gameInfo = mrbg.gameInfo;
                string nextLevelName = Utils.getSceneNameByMapID(mrbg.gameInfo.MapID);
                Utils.asyncToLevel(nextLevelName);
                GlobalController.curRoom = this.roomInfo;
                foreach (var item in GlobalController.curRoom.PlayInfos)
                {
                    item.IsPrepare = item.IsAI;
                }
            }
            else
            {
                Debug.Log(mrbg.msgFlag);
                playerItemsController.MoperateState = PlayerItemsController.operateState.Complete;
            }
        }
    }

    /// <summary>
    /// The button stays disabled until onMSGResExitRoom re-enables it.
    /// </summary>
    public void exitRoom()
    {
        this.btn_exitRoom.isEnabled = false;
        MSGSend.sendMSGReqExitRoom();
    }
}
