/*
 * Declares the protobuf-net contracts for the request, response and update messages covering
 * registration and login, channels and the lobby, purchases, rooms, chat and friends. Each class
 * only holds data: ProtoContract makes it serializable, and each ProtoMember number is that
 * field's tag on the wire. Those tags, not the field names or their order, must stay in step with
 * the other side. Most responses carry a msgFlag string for the outcome next to any returned data.
 * Several lists and dictionaries have initializers, so a newly constructed message starts with an
 * empty collection instead of null.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

/// <summary>
/// Registration request with a userName and password like the login request, plus a guest bool at
/// tag 3.
/// </summary>
[ProtoContract]
public class MSGReqRegist : MSGBase
{
    [ProtoMember(1)]
    public string userName;

    [ProtoMember(2)]
    public string password;

    [ProtoMember(3)]
    public bool guest;
}

/// <summary>
/// Has the same shape as MSGResLogin: msgFlag at tag 1 and a PlayerInfo at tag 2.
/// </summary>
[ProtoContract]
public class MSGResRegist : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public PlayerInfo myInfo;
}

[ProtoContract]
public class MSGReqLogin : MSGBase
{
    [ProtoMember(1)]
    public string userName;

    [ProtoMember(2)]
    public string password;
}

[ProtoContract]
public class MSGResLogin : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public PlayerInfo myInfo;

}

/// <summary>
/// Uses the same layout as MSGReqLogin (userName at 1, password at 2), so equal values give
/// identical bytes and only the message type tells the two apart.
/// </summary>
[ProtoContract]
public class MSGReqBinding : MSGBase
{
    [ProtoMember(1)]
    public string userName;

    [ProtoMember(2)]
    public string password;
}

[ProtoContract]
public class MSGResBinding : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
}

// 设置角色名称
[ProtoContract]
public class MSGReqSetPlayerName : MSGBase
{
    [ProtoMember(1)]
    public string name;
}

// 响应设置角色名称
[ProtoContract]
public class MSGResSetPlayerName : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
}

// 创建新角色
[ProtoContract]
public class MSGReqCreateRole : MSGBase
{
    [ProtoMember(1)]
    public string roleId;

    [ProtoMember(2)]
    public string name;
}

// 响应创建新角色
[ProtoContract]
public class MSGResCreateRole : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public string roleId;

    [ProtoMember(3)]
    public string name;
}

// 获取所有channel人数
[ProtoContract]
public class MSGReqGetChannelNum : MSGBase
{
    [ProtoMember(1)]
    public string channelId;
}

/// <summary>
/// With no fields, this request serializes to an empty protobuf body; sending the type itself is
/// the whole request.
/// </summary>
[ProtoContract]
public class MSGReqGetAllChannelNum : MSGBase
{
}

// 响应所有channel人数
[ProtoContract]
public class MSGResGetAllChannelNum : MSGBase
{
    /// <summary>
    /// Maps a channel id string to an int; the initializer gives a newly constructed response an
    /// empty dictionary.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, int> dic_channelCap = new Dictionary<string, int>();

}

/// <summary>
/// Asks about one channel by id; the reply, MSGResGetAChannelNum, returns only the number and does
/// not echo the id.
/// </summary>
[ProtoContract]
public class MSGReqGetAChannelNum : MSGBase
{
    [ProtoMember(1)]
    public string channelId;
}

[ProtoContract]
public class MSGResGetAChannelNum : MSGBase
{
    [ProtoMember(1)]
    public int number;
}

// 响应所有channel人数
[ProtoContract]
public class MSGResGetChannelNum : MSGBase
{
    /// <summary>
    /// Same string-to-int map shape as dic_channelCap, under a different field name and class.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, int> dic_channelNums = new Dictionary<string, int>();
}

// 请求进入大厅 
[ProtoContract]
public class MSGReqEnterHall : MSGBase
{
    /// <summary>
    /// Spelled channelID here and in MSGReqLeaveHall, while other messages use channelId; only the
    /// tag number reaches the wire.
    /// </summary>
    [ProtoMember(1)]
    public string channelID;

    [ProtoMember(2)]
    public string roleId;

    [ProtoMember(3)]
    public string playerName;

    [ProtoMember(4)]
    public bool newPlayer;
}

// 响应进入大厅
[ProtoContract]
public class MSGResEnterHall : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public int currentPlayerNum;

    [ProtoMember(3)]
    public string notice;

    /// <summary>
    /// Sends a roleId back at tag 4, next to the player count and the notice text.
    /// </summary>
    [ProtoMember(4)]
    public string roleId;
}

// 更新玩家拥有的皮肤， 动作， 音效 等
[ProtoContract]
public class MSGUpdateMerchandisePass
{
    /// <summary>
    /// The only message in this file that does not derive from MSGBase; its lists have no
    /// initializers and stay null unless set.
    /// </summary>
    [ProtoMember(1)]
    public List<string> ls_dresses;

    [ProtoMember(2)]
    public List<string> ls_motion;

    [ProtoMember(3)]
    public List<string> ls_sound;

    [ProtoMember(4)]
    public RolePlayerInfo updateRole;
}

// 请求离开大厅
[ProtoContract]
public class MSGReqLeaveHall : MSGBase
{
    [ProtoMember(1)]
    public string channelID;
}

// 响应离开大厅
[ProtoContract]
public class MSGResLeaveHall : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
}

// 请求购物
[ProtoContract]
public class MSGReqPurchase : MSGBase
{
    /// <summary>
    /// One request can carry several PurchaseModel entries, and the response returns a list of the
    /// same type at tag 2.
    /// </summary>
    [ProtoMember(1)]
    public List<PurchaseModel> ls_purchase = new List<PurchaseModel>();
}

// 响应购物
[ProtoContract]
public class MSGResPurchase : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public List<PurchaseModel> ls_purchase = new List<PurchaseModel>();

    [ProtoMember(3)]
    public KeyValuePair<int, int> minusCoinAndDiamond;
}

// 请求房间
[ProtoContract]
public class MSGReqRoomsInfo : MSGBase
{
    /// <summary>
    /// Carries a list of room ids, an int count and a next flag; the list has no initializer and
    /// stays null unless set.
    /// </summary>
    [ProtoMember(1)]
    public List<int> roomId;

    [ProtoMember(2)]
    public int num;

    [ProtoMember(3)]
    public bool next;
}

// 响应房间信息
[ProtoContract]
public class MSGResRoomsInfo : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public List<Room> lsRoom = new List<Room>();
}

// 请求创建房间
[ProtoContract]
public class MSGReqCreateRoom : MSGBase
{
    [ProtoMember(1)]
    public Room roomInfo;
}

// 响应创建房间
[ProtoContract]
public class MSGResCreateRoom : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    /// <summary>
    /// The created Room comes back at tag 2, beside msgFlag.
    /// </summary>
    [ProtoMember(2)]
    public Room roomInfo;
}

// 请求查询房间
[ProtoContract]
public class MSGReqSearchRoom : MSGBase
{
    [ProtoMember(1)]
    public int roomId;
}

//响应查询房间
[ProtoContract]
public class MSGResSearchRoom : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public Room roomInfo;
}

// 请求加入房间
[ProtoContract]
public class MSGReqJoinRoom : MSGBase
{
    /// <summary>
    /// Joins by numeric room id plus a password string; the reply adds the Room, a channel id and a
    /// joinSound string.
    /// </summary>
    [ProtoMember(1)]
    public int roomID;

    [ProtoMember(2)]
    public string password;
}

// 响应加入房间
[ProtoContract]
public class MSGResJoinRoom : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public Room roomInfo;


    [ProtoMember(3)]
    public string channelId;

    [ProtoMember(4)]
    public string joinSound;
}

// 请求快速加入房间
[ProtoContract]
public class MSGReqQuickJoinRoom : MSGBase
{
    [ProtoMember(1)]
    public string channelId;
}

// 响应快速加入房间
[ProtoContract]
public class MSGResQuickJoinRoom : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
}

// 请求准备
[ProtoContract]
public class MSGReqPrepare : MSGBase
{
    [ProtoMember(1)]
    public bool isPrepare;
}

// 响应准备
[ProtoContract]
public class MSGResPrepare : MSGBase
{
    /// <summary>
    /// Adds the playerId that the ready state applies to, next to the same isPrepare bool the
    /// request sends.
    /// </summary>
    [ProtoMember(1)]
    public string playerId;

    [ProtoMember(2)]
    public bool isPrepare;
}

// 请求离开房间
[ProtoContract]
public class MSGReqExitRoom : MSGBase
{
    [ProtoMember(1)]
    public int roomId;
}

// 响应离开房间
[ProtoContract]
public class MSGResExitRoom : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
}

// 刷新房间
[ProtoContract]
public class MSGRefreshRoom : MSGBase
{
    [ProtoMember(1)]
    public Room room;
    [ProtoMember(2)]
    public bool isjoin;

    // 如果有玩家加入所有，这里会返回人员信息
    [ProtoMember(3)]
    public string operatePlayerId;

    /// <summary>
    /// Same joinSound field that MSGResJoinRoom carries, here at tag 4.
    /// </summary>
    [ProtoMember(4)]
    public string joinSound;
}

// 请求房间内的更换
[ProtoContract]
public class MSGReqInRoomChangeContent : MSGBase
{

}

// 响应房间内的更换
[ProtoContract]
public class MSGResInRoomChangeContent : MSGBase
{
    /// <summary>
    /// Reply to the field-less MSGReqInRoomChangeContent, giving for one player the current dress,
    /// idle motion and pet as strings.
    /// </summary>
    [ProtoMember(1)]
    public string playerId;

    [ProtoMember(2)]
    public string currentDress;

    [ProtoMember(3)]
    public string currentIdleMotion;

    [ProtoMember(4)]
    public string currentPet;
}

// 发送聊天信息
[ProtoContract]
public class MSGTalk : MSGBase
{
    [ProtoMember(1)]
    public ChatInfo chatInfo;

    [ProtoMember(2)]
    public string channelId;

    [ProtoMember(3)]
    public int roomId;
}

// 请求channel的人数
[ProtoContract]
public class MSGReqGetServerNum : MSGBase
{
}

// 响应channel的人数
[ProtoContract]
public class MSGResGetServerNum : MSGBase
{
    [ProtoMember(1)]
    public string serverId;

    [ProtoMember(2)]
    public int currentNum;
}

// 请求获取好友列表
[ProtoContract]
public class MSGReqMyFriend : MSGBase
{
}

// 响应是否获取好友列表
[ProtoContract]
public class MSGResMyFriend : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public List<RolePlayerInfo> rolePlayerInfo;
}

// 更新好友列表
[ProtoContract]
public class MSGUpdateMyFriend : MSGBase
{
    /// <summary>
    /// Keyed by string with a FriendUpdateInfo for each entry; starts empty rather than null when
    /// constructed.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, FriendUpdateInfo> dic_friends = new Dictionary<string, FriendUpdateInfo>();

}

// 请求查找好友 是否在线
[ProtoContract]
public class MSGReqUpdateFriendOL : MSGBase
{
    [ProtoMember(1)]
    public string playerId;
}

// 响应查找好友 是否在线
[ProtoContract]
public class MSGResUpdateFriendOL : MSGBase
{
    [ProtoMember(1)]
    public string playerId;

    [ProtoMember(2)]
    public string roleId;

    [ProtoMember(3)]
    public bool isOnline;
}

// 请求查找好友
[ProtoContract]
public class MSGReqSearchFriend : MSGBase
{
    [ProtoMember(1)]
    public string roleName;
}

// 响应查找好友
[ProtoContract]
public class MSGResSearchFriend : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public List<RolePlayerInfo> rolePlayerInfo;
}

// 请求添加好友
[ProtoContract]
public class MSGReqAddFriend : MSGBase
{
    /// <summary>
    /// Shares tags 1 and 2 with MSGResAddFriend, but the response puts isAgree at 3 and moves
    /// rolePlayerInfo to 4, so the two layouts are not interchangeable.
    /// </summary>
    [ProtoMember(1)]
    public string friendPlayerId;

    [ProtoMember(2)]
    public string friendRoleId;

    /// <summary>
    /// 邀请方的信息
    /// </summary>
    [ProtoMember(3)]
    public RolePlayerInfo rolePlayerInfo;
}

// 响应添加好友
[ProtoContract]
public class MSGResAddFriend : MSGBase
{
    [ProtoMember(1)]
    public string friendPlayerId;

    [ProtoMember(2)]
    public string friendRoleId;

    [ProtoMember(3)]
    public bool isAgree;

    [ProtoMember(4)]
    public RolePlayerInfo rolePlayerInfo;
}

// 请求获取等待添加的好友
[ProtoContract]
public class MSGReqOffLineFriend : MSGBase
{
}

// 响应离线好友
[ProtoContract]
public class MSGResOffLineFriend : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    /// <summary>
    /// Pending additions are nested as whole MSGReqAddFriend objects, so that class serves both as
    /// a top-level message and as an embedded one.
    /// </summary>
    [ProtoMember(2)]
    public List<MSGReqAddFriend> ls_addFriends = new List<MSGReqAddFriend>();
}

// 请求删除好友
[ProtoContract]
public class MSGReqDelFriend : MSGBase
{
    /// <summary>
    /// Carries the player and role ids of both sides; MSGResDelFriend repeats them and adds each
    /// side's role name at tags 4 and 7.
    /// </summary>
    [ProtoMember(1)]
    public string friendPlayerId;

    [ProtoMember(2)]
    public string friendRoleId;

    [ProtoMember(3)]
    public string myPlayerId;

    [ProtoMember(4)]
    public string myRoleId;
}

// 响应删除好友
[ProtoContract]
public class MSGResDelFriend : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;

    [ProtoMember(2)]
    public string friendPlayerId;

    [ProtoMember(3)]
    public string friendRoleId;

    [ProtoMember(4)]
    public string friendRoleName;

    [ProtoMember(5)]
    public string myPlayerId;

    [ProtoMember(6)]
    public string myRoleId;

    [ProtoMember(7)]
    public string myRoleName;
}

// 邀请好友
[ProtoContract]
public class MSGReqInviteFriend : MSGBase
{
    /// <summary>
    /// Holds the channel and room ids, the sender's role name and a player and role id at tags 4
    /// and 5.
    /// </summary>
    [ProtoMember(1)]
    public string channelId;

    [ProtoMember(2)]
    public int roomId;

    [ProtoMember(3)]
    public string myRoleName;

    [ProtoMember(4)]
    public string playerId;

    [ProtoMember(5)]
    public string roleId;
}
