/*
 * Builds outgoing client requests for login, the hall, rooms, friends, dress-up content and
 * in-game actions, and hands each one to the network layer. Every static method follows the same
 * path: it asks the MSGManager singleton for the message object of one MSGType, casts it to its
 * concrete class, copies its arguments into the object's fields (some also read GlobalController),
 * and passes it to NetManager tagged with that same MSGType. Most requests go through SendObject,
 * while sendMSGTalk and sendMSGGetServerNum use SendUdpObject. The class keeps no state of its
 * own, so the GlobalController values read here must be set before those methods run.
 */
using System.Collections.Generic;
using TcpLabCommon;

/// <summary>
/// Only a holder for static send helpers, so callers never need an instance; new request kinds are
/// added as another static method in the matching region.
/// </summary>
public class MSGSend
{
    /// <summary>
    /// The constructor is empty because every member is static and there are no fields to set up.
    /// </summary>
    public MSGSend()
    {
    }

    //消息集合    
    #region 登录相关消息
    /// <summary>
    /// 注册
    /// </summary>
    public static void sendMSGReqRegist(string remoteIp, int udpRemotePort, string userName, string password,
        bool guest)
    {
        // The explicit cast throws InvalidCastException if getMsgByType hands back an object of
        // another class, so the MSGType asked for and the cast target must name the same message.
        var msg = (MSGReqRegist) MSGManager.getInstance().getMsgByType(MSGType.MSGReqRegist);
        msg.userName = userName;
        msg.password = password;
        msg.guest = guest;
        // The MSGType passed here matches the one used to fetch the message; each method in this
        // class keeps that pairing, and a new method should keep it too.
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqRegist);
    }

    /// <summary>
    /// 登陆
    /// </summary>
    public static void sendMSGReqLogin(string userName, string password)
    {
        // Only the user name and password travel with the login request; nothing is read from
        // GlobalController here.
        var msg = (MSGReqLogin) MSGManager.getInstance().getMsgByType(MSGType.MSGReqLogin);
        msg.userName = userName;
        msg.password = password;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqLogin);
    }

    /// <summary>
    /// 绑定
    /// </summary>
    public static void sendMSGReqBinding(string userName, string password)
    {
        // Same two fields as the login request, but it is fetched and sent under MSGReqBinding.
        var msg = (MSGReqBinding) MSGManager.getInstance().getMsgByType(MSGType.MSGReqBinding);
        msg.userName = userName;
        msg.password = password;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqBinding);
    }

    /// <summary>
    /// 获取所有分区
    /// </summary>
    public static void sendMSGReqGetAllChannelNum()
    {
        // No fields are set, so the request goes out with whatever values the object returned by
        // getMsgByType already holds.
        var msg = (MSGReqGetAllChannelNum) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetAllChannelNum);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqGetAllChannelNum);
    }

    /// <summary>
    /// 获取分区人数和房间人数
    /// </summary>
    public static void sendMSGReqGetAChannelNum()
    {
        var msg = (MSGReqGetAChannelNum) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetAChannelNum);
        // The channel id is read from GlobalController.channelConfigModel rather than passed in,
        // so a channel must be chosen first; if channelConfigModel is null, this line throws
        // NullReferenceException.
        msg.channelId = GlobalController.channelConfigModel.Id;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqGetAChannelNum);
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    public static void sendMSGReqCreateRole(string roleId, string name)
    {
        // Both values come from the caller unchanged; no check is made on empty or null strings
        // before sending.
        var msg = (MSGReqCreateRole) MSGManager.getInstance().getMsgByType(MSGType.MSGReqCreateRole);
        msg.name = name;
        msg.roleId = roleId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqCreateRole);
    }
    #endregion 登录相关消息

    #region 大厅
    /// <summary>
    /// 进入大厅
    /// </summary>
    public static void sendMSGReqEnterHall(string channelId, string roleId, string playerName, bool newPlayer)
    {
        var msg = (MSGReqEnterHall) MSGManager.getInstance().getMsgByType(MSGType.MSGReqEnterHall);
        // Unlike the invite and chat requests, the channel id here comes from the caller, and it
        // is stored in the field spelled channelID.
        msg.channelID = channelId;
        msg.roleId = roleId;
        msg.playerName = playerName;
        msg.newPlayer = newPlayer;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqEnterHall);
    }

    /// <summary>
    /// 退出大厅
    /// </summary>
    public static void sendMSGReqLeaveHall()
    {
        // The leave request carries no data of its own, only its message type.
        var msg = (MSGReqLeaveHall) MSGManager.getInstance().getMsgByType(MSGType.MSGReqLeaveHall);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqLeaveHall);
    }
    #endregion 大厅

    #region 房间
    /// <summary>
    /// 创建房间
    /// </summary>
    public static void sendMSGReqCreateRoom(Room roomInfo)
    {
        var msg = (MSGReqCreateRoom) MSGManager.getInstance().getMsgByType(MSGType.MSGReqCreateRoom);
        // The caller's Room instance itself is stored in the message, not a copy, so changes made
        // to it before the send runs are the ones sent.
        msg.roomInfo = roomInfo;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqCreateRoom);
    }

    /// <summary>
    /// 查找房间
    /// </summary>
    public static void sendMSGReqSearchRoom(int roomId)
    {
        var msg = (MSGReqSearchRoom) MSGManager.getInstance().getMsgByType(MSGType.MSGReqSearchRoom);
        // The numeric room id goes out as given; there is no range check here.
        msg.roomId = roomId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqSearchRoom);
    }

    /// <summary>
    /// 获取房间信息num个
    /// </summary>
    public static void sendMSGReqRoomsInfo(int num, List<int> roomId, bool next = true)
    {
        var msg = (MSGReqRoomsInfo) MSGManager.getInstance().getMsgByType(MSGType.MSGReqRoomsInfo);
        // next defaults to true, so sendMSGReqRoomsInfo(6, ids) sends num 6, the ids list and next
        // true; a caller must pass false explicitly to send the other value.
        msg.num = num;
        // The caller's list instance is stored in the message by reference, so it should not be
        // changed until the send has happened.
        msg.roomId = roomId;
        msg.next = next;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqRoomsInfo);
    }

    /// <summary>
    /// 加入房间
    /// </summary>
    public static void sendMSGReqJoinRoom(int roomId, string password)
    {
        var msg = (MSGReqJoinRoom) MSGManager.getInstance().getMsgByType(MSGType.MSGReqJoinRoom);
        // The room id is written to the field spelled roomID, and the password string is passed
        // through as given, null included.
        msg.roomID = roomId;
        msg.password = password;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqJoinRoom);
    }

    /// <summary>
    /// 快速加入房间
    /// </summary>
    public static void sendMSGReqQuickJoinRoom()
    {
        // Quick join sends no room id or password, only the message type.
        var msg = (MSGReqQuickJoinRoom) MSGManager.getInstance().getMsgByType(MSGType.MSGReqQuickJoinRoom);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqQuickJoinRoom);
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    public static void sendMSGReqExitRoom()
    {
        // Leaving a room needs no arguments; nothing here checks whether the player is in a room.
        var msg = (MSGReqExitRoom) MSGManager.getInstance().getMsgByType(MSGType.MSGReqExitRoom);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqExitRoom);
    }
    #endregion 房间

    #region 房间内
    /// <summary>
    /// 改变房间内装扮动作音效
    /// </summary>
    public static void sendMSGReqInRoomChangeContent()
    {
        // No fields are filled, so this request carries only its type and whatever the fetched
        // object already holds.
        var msg = (MSGReqInRoomChangeContent) MSGManager.getInstance().getMsgByType(MSGType.MSGReqInRoomChangeContent);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqInRoomChangeContent);
    }

    /// <summary>
    /// 房间玩家准备状态改变
    /// </summary>
    public static void sendMSGReqPrepare(bool isPrepare)
    {
        var msg = (MSGReqPrepare) MSGManager.getInstance().getMsgByType(MSGType.MSGReqPrepare);
        // The single flag is sent as given, so the same method both sets and clears the prepared
        // state.
        msg.isPrepare = isPrepare;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqPrepare);
    }

    /// <summary>
    /// 邀请好友
    /// </summary>
    public static void sendMSGReqInviteFriend(int roomId, string playerId, string roleName, string roleId)
    {
        var msg = (MSGReqInviteFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGReqInviteFriend);
        // The sender's channel is taken from GlobalController.channelConfigModel, while the room,
        // target player and role ids all come from the caller.
        msg.channelId = GlobalController.channelConfigModel.Id;
        msg.roomId = roomId;
        msg.playerId = playerId;
        msg.myRoleName = roleName; //请求者名字
        msg.roleId = roleId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqInviteFriend);
    }

    /// <summary>
    /// 是否同意邀请好友
    /// </summary>
    public static void sendMSGAgreeInviteFriend(string reqChannelId, int roomId, bool agree)
    {
        var msg = (MSGAgreeInviteFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGAgreeInviteFriend);
        // Two channels are sent: myChannelId from GlobalController and reqChannelId from the
        // caller, so both channelConfigModel and rolePlayerInfo must be set before this runs.
        msg.myChannelId = GlobalController.channelConfigModel.Id;
        msg.reqChannelId = reqChannelId;
        // The responder's role id is read from GlobalController.rolePlayerInfo rather than passed
        // in.
        msg.roleId = GlobalController.rolePlayerInfo.RoleID;
        msg.roomId = roomId;
        msg.agree = agree;
        NetManager.getInstance().SendObject(msg, MSGType.MSGAgreeInviteFriend);
    }

    /// <summary>
    /// 请求更新自己好友列表
    /// </summary>
    public static void sendMSGUpdateMyFriend()
    {
        var msg = (MSGUpdateMyFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGUpdateMyFriend);
        NetManager.getInstance().SendObject(msg, MSGType.MSGUpdateMyFriend);
    }

    /// <summary>
    /// 发送聊天信息
    /// </summary>
    public static void sendMSGTalk(ChatInfo chatInfo, int roomId = 0)
    {
        // roomId defaults to 0, so sendMSGTalk(info) sends roomId 0 together with the current
        // channel id.
        var msg = (MSGTalk) MSGManager.getInstance().getMsgByType(MSGType.MSGTalk);
        msg.chatInfo = chatInfo;
        msg.roomId = roomId;
        msg.channelId = GlobalController.channelConfigModel.Id;
        // Chat is sent with SendUdpObject without an address, so the destination is left to
        // NetManager, unlike sendMSGGetServerNum which passes one.
        NetManager.getInstance().SendUdpObject(msg, MSGType.MSGTalk);
    }

    /// <summary>
    /// 请求下单个好友列表
    /// </summary>
    public static void sendMSGReqUpdateAFriend(string playerId)
    {
        // The method is named for updating one friend, but the message it fetches and sends is
        // MSGReqUpdateFriendOL, carrying only that player id.
        var msg = (MSGReqUpdateFriendOL) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUpdateFriendOL);
        msg.playerId = playerId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUpdateFriendOL);
    }

    /// <summary>
    /// 查看服务器人数
    /// </summary>
    public static void sendMSGGetServerNum(string remoteIp, int remotePort)
    {
        var msg = (MSGReqGetServerNum) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetServerNum);
        // This is the only call here that passes an explicit address, sending the request by UDP
        // to the given remoteIp and remotePort.
        NetManager.getInstance().SendUdpObject(remoteIp, remotePort, msg, MSGType.MSGReqGetServerNum);
    }

    /// <summary>
    /// 获得朋友信息
    /// </summary>
    public static void sendMSGReqMyFriend()
    {
        // The friend request carries no fields; only the message type goes out.
        var msg = (MSGReqMyFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGReqMyFriend);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqMyFriend);
    }

    /// <summary>
    ///查找朋友角色名
    /// </summary>
    public static void sendMSGReqSearchFriend(string roleName)
    {
        var msg = (MSGReqSearchFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGReqSearchFriend);
        // The role name is sent as typed by the caller, with no trimming or empty check.
        msg.roleName = roleName;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqSearchFriend);
    }

    /// <summary>
    ///添加朋友
    /// </summary>
    public static void sendMSGReqAddFriend(string friendPlayerId, string friendRoleId)
    {
        var msg = (MSGReqAddFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGReqAddFriend);
        // Both the player id and the role id of the friend are sent, so the caller needs both
        // values.
        msg.friendPlayerId = friendPlayerId;
        msg.friendRoleId = friendRoleId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqAddFriend);
    }

    /// <summary>
    ///添加朋友响应
    /// </summary>
    public static void sendMSGResAddFriend(string friendPlayerId, string friendRoleId, bool isAgree)
    {
        var msg = (MSGResAddFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGResAddFriend);
        // isAgree carries the answer, so the same method sends both acceptance and refusal.
        msg.friendPlayerId = friendPlayerId;
        msg.friendRoleId = friendRoleId;
        msg.isAgree = isAgree;
        NetManager.getInstance().SendObject(msg, MSGType.MSGResAddFriend);
    }

    /// <summary>
    ///请求离线消息
    /// </summary>
    public static void sendMSGReqOffLineFriend()
    {
        // The offline request carries no fields and relies on the message type alone.
        var msg = (MSGReqOffLineFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGReqOffLineFriend);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqOffLineFriend);
    }

    /// <summary>
    ///删除好友
    /// </summary>
    public static void sendMSGReqDelFriend(string friendPlayerId, string friendRoleId, string myPlayerId, string myRoleId)
    {
        var msg = (MSGReqDelFriend) MSGManager.getInstance().getMsgByType(MSGType.MSGReqDelFriend);
        // All four ids come from the caller, including the player's own ids; nothing is read from
        // GlobalController.
        msg.friendPlayerId = friendPlayerId;
        msg.friendRoleId = friendRoleId;
        msg.myPlayerId = myPlayerId;
        msg.myRoleId = myRoleId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqDelFriend);
    }

    /// <summary>
    ///房主踢人
    /// </summary>
    public static void sendMSGReqKickPlayer(string playerId)
    {
        var msg = (MSGReqKickPlayer) MSGManager.getInstance().getMsgByType(MSGType.MSGReqKickPlayer);
        // Only the target player id is sent; no room id is attached here.
        msg.playerId = playerId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqKickPlayer);
    }
    #endregion 房间内

    #region 装备相关请求
    /// <summary>
    ///获取所有服装
    /// </summary>
    public static void sendMSGReqGetAllDress()
    {
        // The four get-all requests for dress, motion, sound and pet each send an empty message
        // distinguished only by its type.
        var msg = (MSGReqGetAllDress) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetAllDress);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqGetAllDress);
    }

    /// <summary>
    ///获取所有动作
    /// </summary>
    public static void sendMSGReqGetAllMotion()
    {
        var msg = (MSGReqGetAllMotion) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetAllMotion);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqGetAllMotion);
    }

    /// <summary>
    ///获取所有语音
    /// </summary>
    public static void sendMSGReqGetAllSound()
    {
        var msg = (MSGReqGetAllSound) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetAllSound);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqGetAllSound);
    }

    /// <summary>
    ///获取所有宠物
    /// </summary>
    public static void sendMSGReqGetAllPet()
    {
        var msg = (MSGReqGetAllPet) MSGManager.getInstance().getMsgByType(MSGType.MSGReqGetAllPet);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqGetAllPet);
    }

    /// <summary>
    ///使用内容
    /// </summary>
    public static void sendMSGReqUseContent(string category, string detailCategory, string contentId, bool used)
    {
        // The flag here is named used, while the unload request below sends a flag named equip;
        // the two are separate fields on separate message classes.
        var msg = (MSGReqUseContent) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUseContent);
        msg.category = category;
        msg.detailCategory = detailCategory;
        msg.contentId = contentId;
        msg.used = used;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUseContent);
    }

    /// <summary>
    ///不使用内容
    /// </summary>
    public static void sendMSGReqUnLoadContent(string category, string detailCategory, string contentId, bool equip)
    {
        // Same category, detailCategory and contentId triple as the use request, but fetched and
        // sent as MSGReqUnLoadContent.
        var msg = (MSGReqUnLoadContent) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUnLoadContent);
        msg.category = category;
        msg.detailCategory = detailCategory;
        msg.contentId = contentId;
        msg.equip = equip;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUnLoadContent);
    }

    /// <summary>
    ///装饰随机
    /// </summary>
    public static void sendMSGReqContentRandom(string category, string detailCategory, bool isRandom)
    {
        // Randomising targets a category and detail category only, with no content id.
        var msg = (MSGReqContentRandom) MSGManager.getInstance().getMsgByType(MSGType.MSGReqContentRandom);
        msg.category = category;
        msg.detailCategory = detailCategory;
        msg.isRandom = isRandom;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqContentRandom);
    }
    #endregion 装备相关请求

    #region 游戏内
    /// <summary>
    ///请求开始游戏
    /// </summary>
    public static void sendMSGReqBeginGame()
    {
        // Starting the game sends no settings; it carries only its type.
        var msg = (MSGReqBeginGame) MSGManager.getInstance().getMsgByType(MSGType.MSGReqBeginGame);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqBeginGame);
    }

    /// <summary>
    ///游戏场景资料已准备完毕
    /// </summary>
    public static void sendMSGReady()
    {
        // The ready message has no fields and is meant to follow scene loading, going by its
        // summary.
        var msg = (MSGReady) MSGManager.getInstance().getMsgByType(MSGType.MSGReady);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReady);
    }

    /// <summary>
    ///抢答
    /// </summary>
    public static void sendMSGOrder(int number)
    {
        var msg = (MSGOrder) MSGManager.getInstance().getMsgByType(MSGType.MSGOrder);
        // The integer is stored in number and sent as is.
        msg.number = number;
        NetManager.getInstance().SendObject(msg, MSGType.MSGOrder);
    }

    /// <summary>
    ///使用道具
    /// </summary>
    public static void sendMSGReqUseProp(string targetPlayerId, string propId, int circle)
    {
        // The target player, prop id and round are all supplied by the caller and sent unchanged.
        var msg = (MSGReqUseProp) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUseProp);
        msg.targetPlayerId = targetPlayerId;
        msg.propId = propId;
        msg.circle = circle;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUseProp);
    }

    /// <summary>
    ///使用骰子个数
    /// </summary>
    public static void sendMSGReqUseNum(int num)
    {
        // The count is passed through with no bounds check here.
        var msg = (MSGReqUseNum) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUseNum);
        msg.num = num;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUseNum);
    }

    /// <summary>
    ///回合所有道具效果执行完毕
    ///circle 回合
    ///</summary>
    public static void sendMSGCompleteScratch(int circle, TcpLabCommon.MSGType scratchType, string scratchId)
    {
        // scratchType is itself a MSGType value carried as data, separate from the
        // MSGCompleteScratch type this message is sent under.
        var msg = (MSGCompleteScratch) MSGManager.getInstance().getMsgByType(MSGType.MSGCompleteScratch);
        msg.circle = circle;
        msg.scratchType = scratchType;
        msg.scratchId = scratchId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGCompleteScratch);
    }


    /// <summary>
    ///掷骰子完成
    ///circle 回合
    ///</summary>
    public static void sendMSGMoveComplete(Dictionary<string, StepInfo> dic_players, int circle, string msgId,
        MSGType moveType)
    {
        var msg = (MSGMoveComplete) MSGManager.getInstance().getMsgByType(MSGType.MSGMoveComplete);
        // The dictionary, keyed by string with StepInfo values, is stored by reference, so the
        // caller should not change it before the send.
        msg.dic_players = dic_players;
        msg.circle = circle;
        msg.msgId = msgId;
        // moveType is carried as a MSGType value alongside the round number and message id.
        msg.moveType = moveType;
        NetManager.getInstance().SendObject(msg, MSGType.MSGMoveComplete);
    }

    /// <summary>
    ///请求获得胜利
    /// </summary>
    public static void sendMSGReqVictory(int circle, string playerId, int victoryStep)
    {
        // The round, player id and victory step all come from the caller; nothing is checked
        // locally before sending.
        var msg = (MSGReqVictory) MSGManager.getInstance().getMsgByType(MSGType.MSGReqVictory);
        msg.circle = circle;
        msg.playerId = playerId;
        msg.victoryStep = victoryStep;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqVictory);
    }

    /// <summary>
    /// 请求托管
    /// </summary>
    public static void sendMSGReqTrusteeship()
    {
        // The request carries no player id, only its message type.
        var msg = (MSGReqTrusteeship) MSGManager.getInstance().getMsgByType(MSGType.MSGReqTrusteeship);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqTrusteeship);
    }

    /// <summary>
    /// 请求离开游戏场景
    /// </summary>
    public static void sendMSGReqLeaveGame()
    {
        // Leaving the game scene sends an empty message of type MSGReqLeaveGame.
        var msg = (MSGReqLeaveGame) MSGManager.getInstance().getMsgByType(MSGType.MSGReqLeaveGame);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqLeaveGame);
    }

    /// <summary>
    /// 玩家做选择超时，强制退出
    /// </summary>
    public static void sendMSGPlayerTimeOut(TimeOutInfo timeOutInfo)
    {
        var msg = (MSGPlayerTimeOut) MSGManager.getInstance().getMsgByType(MSGType.MSGPlayerTimeOut);
        // The TimeOutInfo instance is stored by reference rather than copied.
        msg.timeOutInfo = timeOutInfo;
        NetManager.getInstance().SendObject(msg, MSGType.MSGPlayerTimeOut);
    }

    /// <summary>
    /// 踩到阻挡物
    /// 参数0 阻挡物消息id
    /// 参数1 回合
    /// 参数2 玩家id
    /// 参数3 阻挡物在场景的格子id
    /// </summary>
    public static void sendMSGMeetBlock(string blockId, int cicle, string playerId, int wayNum, string ownerId,
        object[] parms = null)
    {
        var msg = (MSGMeetBlock) MSGManager.getInstance().getMsgByType(MSGType.MSGMeetBlock);
        msg.blockId = blockId;
        // The round number goes into the field spelled cicle, as it does in sendMSGReqUseChoose.
        msg.cicle = cicle;
        msg.playerId = playerId;
        msg.wayNum = wayNum;
        NetManager.getInstance().SendObject(msg, MSGType.MSGMeetBlock);
    }

    /// <summary>
    /// 请求使用选择
    /// chooseId 选择id
    /// </summary>
    public static void sendMSGReqUseChoose(string chooseId, int cicle, string msgId)
    {
        var msg = (MSGReqUseChoose) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUseChoose);
        // The choice id, round and message id are copied as given.
        msg.chooseId = chooseId;
        msg.cicle = cicle;
        msg.msgId = msgId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUseChoose);
    }

    /// <summary>
    /// 请求继续
    /// </summary>
    public static void sendMSGReqContinue(int circle, string playerId)
    {
        var msg = (MSGReqContinue) MSGManager.getInstance().getMsgByType(MSGType.MSGReqContinue);
        // The round and player id are the only data sent with the continue request.
        msg.circle = circle;
        msg.playerId = playerId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqContinue);
    }

    /// <summary>
    ///使用表情
    /// </summary>
    public static void sendMSGReqUseExpression(string expressionId)
    {
        // Only the expression id is sent; no player id is attached here.
        var msg = (MSGReqUseExpression) MSGManager.getInstance().getMsgByType(MSGType.MSGReqUseExpression);
        msg.expressionId = expressionId;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqUseExpression);
    }

    /// <summary>
    /// 玩家退出游戏场景
    /// </summary>
    public static void sendMSGPlayerScreenOut()
    {
        // This empty message and the one below form a pair sent as the player leaves and returns
        // to the game scene.
        var msg = (MSGPlayerScreenOut) MSGManager.getInstance().getMsgByType(MSGType.MSGPlayerScreenOut);
        NetManager.getInstance().SendObject(msg, MSGType.MSGPlayerScreenOut);
    }

    /// <summary>
    /// 玩家返回游戏场景
    /// </summary>
    public static void sendMSGPlayerScreenIn()
    {
        // Sent with no fields when the player comes back to the game scene.
        var msg = (MSGPlayerScreenIn) MSGManager.getInstance().getMsgByType(MSGType.MSGPlayerScreenIn);
        NetManager.getInstance().SendObject(msg, MSGType.MSGPlayerScreenIn);
    }

    /// <summary>
    /// 请求评分
    /// </summary>
    public static void sendMSGRating()
    {
        // The method is named sendMSGRating, but it fetches and sends MSGReqRating with no fields.
        var msg = (MSGReqRating) MSGManager.getInstance().getMsgByType(MSGType.MSGReqRating);
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqRating);
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public static void sendMSGReqPurchase(List<PurchaseModel> ls_purchase)
    {
        var msg = (MSGReqPurchase) MSGManager.getInstance().getMsgByType(MSGType.MSGReqPurchase);
        // The purchase list is stored by reference, so edits to it before sending change what goes
        // out.
        msg.ls_purchase = ls_purchase;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqPurchase);
    }

    /// <summary>
    /// 请求验证连接
    /// </summary>
    public static void sendMSGVerifyConnect()
    {
        // The verify request carries no fields and is sent like the others through SendObject.
        var msg = (MSGVerifyConnect) MSGManager.getInstance().getMsgByType(MSGType.MSGVerifyConnect);
        NetManager.getInstance().SendObject(msg, MSGType.MSGVerifyConnect);
    }

    /// <summary>
    /// 修改昵称
    /// </summary>
    public static void sendMSGReqChangeName(string newName)
    {
        var msg = (MSGReqChangeName) MSGManager.getInstance().getMsgByType(MSGType.MSGReqChangeName);
        // The new name is sent as given; no length or empty check is done here.
        msg.newName = newName;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqChangeName);
    }

    /// <summary>
    /// 支付成功向服务器验证
    /// </summary>
    public static void sendMSGReqVerifyPaySuccess(string receipt)
    {
        var msg = (MSGReqVerifyPaySuccess) MSGManager.getInstance().getMsgByType(MSGType.MSGReqVerifyPaySuccess);
        // The receipt string is passed through unchanged for the server to check.
        msg.receipt = receipt;
        NetManager.getInstance().SendObject(msg, MSGType.MSGReqVerifyPaySuccess);
    }
    #endregion 游戏内
}
