using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using TcpLabCommon;
using UnityEngine;

/// <summary>
/// Chat panel of the hall: a hall, a room and a private channel, one ChatSendController each, of
/// which MChatMode shows one. A line typed in a channel is sent and shown at once; the server
/// delivers the lines of the others. Lines that arrive in a channel not in view count as unread.
/// The private channel lists the friends that are online.
/// </summary>
public class ChatController : MonoBehaviour
{
    public enum ChatMode
    {
        Hall,
        Room,
        Private
    }

    public UIPanel chatPanel;
    public ChatSendController hallChatSendController;
    public ChatSendController roomChatSendController;
    public ChatSendController privateChatSendController;

    // The hall holds one of the two in-room panels; the other stays null.
    public InRoomController inRoomController;
    public NewInRoomController newInRoomController;

    private ChatMode mChatMode;
    public ChatMode MChatMode
    {
        get
        {
            return mChatMode;
        }
        set
        {
            mChatMode = value;
            hallChatSendController.gameObject.SetActive(mChatMode == ChatMode.Hall);
            roomChatSendController.gameObject.SetActive(mChatMode == ChatMode.Room);
            privateChatSendController.gameObject.SetActive(mChatMode == ChatMode.Private);
            if (chatPanel.gameObject.activeSelf)
            {
                look();
            }
        }
    }

    /// <summary>
    /// The mode may have been set before Awake (entering a room from HallController.Start), so the
    /// current one is applied, not Hall.
    /// </summary>
    void Awake()
    {
        NetManager.getInstance().registMsg(MSGType.MSGTalk, onMSGTalk);
        MChatMode = mChatMode;
        if (!string.IsNullOrEmpty(GlobalController.notice))
        {
            addMsg(hallChatSendController, Utils.getFormatAnnoucement(GlobalController.notice));
        }
    }

    public void showChat()
    {
        chatPanel.gameObject.SetActive(true);
        look();
    }

    public void hideChat()
    {
        chatPanel.gameObject.SetActive(false);
    }

    public void toHallChat()
    {
        MChatMode = ChatMode.Hall;
    }

    public void toRoomChat()
    {
        MChatMode = ChatMode.Room;
    }

    public void toPrivateChat()
    {
        MChatMode = ChatMode.Private;
    }

    /// <summary>
    /// The channel in view has nothing unread; in the private one that is the chosen friend only.
    /// </summary>
    private void look()
    {
        if (mChatMode == ChatMode.Private)
        {
            privateChatSendController.reChooseItem();
            return;
        }
        ChatSendController csc = mChatMode == ChatMode.Hall ? hallChatSendController : roomChatSendController;
        csc.noLookController.resetNoLookNum();
    }

    private bool isLooking(ChatSendController csc)
    {
        return chatPanel.gameObject.activeSelf && csc.gameObject.activeSelf;
    }

    /// <summary>
    /// The room this player sits in, or null outside a room.
    /// </summary>
    public Room getMyRoom()
    {
        Room room = inRoomController != null ? inRoomController.roomInfo : newInRoomController.roomInfo;
        if (room == null || !room.PlayInfos.Any(item => Utils.isMyself(item.PlayerID)))
        {
            return null;
        }
        return room;
    }

    /// <summary>
    /// Sends one line of the given channel and shows it there. False when it cannot go: room chat
    /// outside a room, or private chat with no friend chosen.
    /// </summary>
    public bool sendMsg(ChatSendController csc, string content)
    {
        ChatInfo chatInfo = new ChatInfo()
        {
            ChatContent = content,
            MSendType = ChatInfo.SendType.Send,
            SenderPlayerID = GlobalController.myInfo.Id,
            SenderRoleID = GlobalController.rolePlayerInfo.RoleID,
            SenderName = GlobalController.rolePlayerInfo.Name
        };
        if (csc == hallChatSendController)
        {
            chatInfo.MContentType = ChatInfo.ContentType.Hall;
            MSGSend.sendMSGTalk(chatInfo);
            csc.addMsg(Utils.getFormatHallMsg(chatInfo.SenderName, content, true));
            return true;
        }
        if (csc == roomChatSendController)
        {
            Room room = getMyRoom();
            if (room == null)
            {
                return false;
            }
            chatInfo.MContentType = ChatInfo.ContentType.Room;
            MSGSend.sendMSGTalk(chatInfo, room.Id);
            csc.addMsg(Utils.getFormatRoomMsg(chatInfo.SenderName, content, true));
            return true;
        }
        RolePlayerInfo friend = csc.getChooseFriend();
        if (friend == null)
        {
            MyUIToolTip.Show("请选择私聊的好友");
            return false;
        }
        chatInfo.MContentType = ChatInfo.ContentType.Private;
        chatInfo.ReceiverPlayerID = friend.PlayerID;
        chatInfo.ReceiverRoleID = friend.RoleID;
        MSGSend.sendMSGTalk(chatInfo);
        csc.addMsg(Utils.getFormatPrivateMsg(chatInfo.SenderName, content, true));
        return true;
    }

    void onMSGTalk(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGTalk msg = Serializer.Deserialize<MSGTalk>(ms);
            ChatInfo chatInfo = msg.chatInfo;
            switch (chatInfo.MContentType)
            {
                case ChatInfo.ContentType.Hall:
                    addMsg(hallChatSendController, Utils.getFormatHallMsg(chatInfo.SenderName, chatInfo.ChatContent, false));
                    break;
                case ChatInfo.ContentType.Room:
                    addMsg(roomChatSendController, Utils.getFormatRoomMsg(chatInfo.SenderName, chatInfo.ChatContent, false));
                    break;
                case ChatInfo.ContentType.Private:
                    privateChatSendController.addMsg(Utils.getFormatPrivateMsg(chatInfo.SenderName, chatInfo.ChatContent, false));
                    // Unread private lines are counted on the sender's entry of the friend list.
                    if (!isLooking(privateChatSendController) || !privateChatSendController.isChooseFriend(chatInfo.SenderPlayerID, chatInfo.SenderRoleID))
                    {
                        privateChatSendController.addNoLook(chatInfo.SenderPlayerID, chatInfo.SenderRoleID);
                    }
                    break;
            }
        }
    }

    private void addMsg(ChatSendController csc, string msg)
    {
        csc.addMsg(msg);
        if (!isLooking(csc))
        {
            csc.noLookController.addNoLookNum(1);
        }
    }

    public void addAFriendToPrivateList(RolePlayerInfo rolePlayerInfo)
    {
        privateChatSendController.addFriend(rolePlayerInfo);
    }

    public void removeAFriendFromPrivateList(RolePlayerInfo rolePlayerInfo)
    {
        privateChatSendController.removeFriend(rolePlayerInfo.PlayerID, rolePlayerInfo.RoleID);
    }

    /// <summary>
    /// The whole friend list came; only the friends online can be chatted with.
    /// </summary>
    public void updateMyFriend(List<RolePlayerInfo> ls_roles)
    {
        privateChatSendController.clearFriends();
        if (ls_roles == null)
        {
            return;
        }
        foreach (RolePlayerInfo rolePlayerInfo in ls_roles.Where(item => item.IsOnline))
        {
            privateChatSendController.addFriend(rolePlayerInfo);
        }
    }

    /// <summary>
    /// That friend deleted this player.
    /// </summary>
    public void removeAFriend(string playerId, string roleId)
    {
        privateChatSendController.removeFriend(playerId, roleId);
    }
}
