// Stand-in for the game's server: the rooms of each channel and the room before a match
using System;
using System.Collections.Generic;
using System.Linq;
using TcpLabCommon;

/// <summary>
/// A room. room is what the clients get: one PlayInfos entry a seat, an empty seat an entry with
/// no PlayerID; its Password only marks a locked room, the password itself stays here.
/// </summary>
public partial class ServerRoom
{
    public Room room;
    public string password;
    public string channelId;
    // the match begun in this room
    public GameInfo gameInfo;
}

public partial class GameServer
{
    private const string lockMark = "*";

    public Dictionary<int, ServerRoom> dic_rooms = new Dictionary<int, ServerRoom>();
    private int lastRoomId;
    private int lastAIId;
    private int lastGameId;
    private Random random = new Random();

    private void initRooms()
    {
        on<MSGReqRoomsInfo>(MSGType.MSGReqRoomsInfo, onMSGReqRoomsInfo);
        on<MSGReqCreateRoom>(MSGType.MSGReqCreateRoom, onMSGReqCreateRoom);
        on<MSGReqJoinRoom>(MSGType.MSGReqJoinRoom, onMSGReqJoinRoom);
        on<MSGReqSearchRoom>(MSGType.MSGReqSearchRoom, onMSGReqSearchRoom);
        on<MSGReqQuickJoinRoom>(MSGType.MSGReqQuickJoinRoom, onMSGReqQuickJoinRoom);
        on<MSGReqPrepare>(MSGType.MSGReqPrepare, onMSGReqPrepare);
        on<MSGReqBeginGame>(MSGType.MSGReqBeginGame, onMSGReqBeginGame);
        on<MSGReqExitRoom>(MSGType.MSGReqExitRoom, onMSGReqExitRoom);
        on<MSGReqKickPlayer>(MSGType.MSGReqKickPlayer, onMSGReqKickPlayer);
        on<MSGReqInRoomChangeContent>(MSGType.MSGReqInRoomChangeContent, onMSGReqInRoomChangeContent);
        sessionClosed += leaveRoom;
    }

    // Match.cs: a match begins in the room (room.gameInfo is set; its blocks go out with MSGResBeginGame)
    partial void onBeginGame(ServerRoom room);

    #region helpers
    public MapConfigModel getMapConfig(int mapId)
    {
        return config<MapConfigs>(Flag.mapConfigPath).MapConfigModel.FirstOrDefault(item => item.Id == mapId);
    }

    public static bool isEmptySeat(RolePlayerInfo seat)
    {
        return string.IsNullOrEmpty(seat.PlayerID);
    }

    public RolePlayerInfo getSeat(ServerRoom room, string playerId)
    {
        return room.room.PlayInfos.FirstOrDefault(item => !isEmptySeat(item) && item.PlayerID == playerId);
    }

    // the connected human players of the room
    public List<Session> roomSessions(ServerRoom room)
    {
        List<Session> ls_roomSessions = new List<Session>();
        foreach (RolePlayerInfo seat in room.room.PlayInfos)
        {
            Session session = isEmptySeat(seat) || seat.IsAI ? null : getSession(seat.PlayerID);
            if (session != null && session.room == room)
            {
                ls_roomSessions.Add(session);
            }
        }
        return ls_roomSessions;
    }

    public void sendToRoom(ServerRoom room, object msg, MSGType msgType, Session except = null)
    {
        sendTo(roomSessions(room).Where(item => item != except), msg, msgType);
    }

    private void sendRefreshRoom(ServerRoom room, bool isjoin, string operatePlayerId, string joinSound, Session except)
    {
        MSGRefreshRoom msg = new MSGRefreshRoom();
        msg.room = room.room;
        msg.isjoin = isjoin;
        msg.operatePlayerId = operatePlayerId;
        msg.joinSound = joinSound;
        sendToRoom(room, msg, MSGType.MSGRefreshRoom, except);
    }

    private ServerRoom createRoom(string channelId, MapConfigModel map, Room request, bool isSysCre)
    {
        ServerRoom room = new ServerRoom();
        room.channelId = channelId;
        room.password = string.IsNullOrEmpty(request.Password) ? null : request.Password;
        room.room = new Room();
        room.room.Id = ++lastRoomId;
        room.room.Name = request.Name;
        room.room.Password = room.password == null ? null : lockMark;
        room.room.MapId = map.Id;
        room.room.MGameMode = request.MGameMode;
        room.room.MRoomState = Room.RoomState.Waiting;
        room.room.MBattleMode = request.MBattleMode;
        room.room.TimeSphereNum = request.TimeSphereNum;
        room.room.IsTutorial = request.IsTutorial;
        room.room.IsSysCre = isSysCre;
        room.room.PlayInfos = new RolePlayerInfo[map.MaxPersonNum];
        for (int i = 0; i < room.room.PlayInfos.Length; i++)
        {
            room.room.PlayInfos[i] = new RolePlayerInfo();
        }
        dic_rooms[room.room.Id] = room;
        return room;
    }

    // seats the player in the first empty seat; the first player of an ownerless room owns it
    private bool takeSeat(ServerRoom room, Session session)
    {
        int index = Array.FindIndex(room.room.PlayInfos, isEmptySeat);
        if (index < 0)
        {
            return false;
        }
        RolePlayerInfo role = session.role;
        RolePlayerInfo seat = new RolePlayerInfo();
        seat.PlayerID = session.playerId;
        seat.RoleID = role.RoleID;
        seat.Name = role.Name;
        seat.CurrentDress = role.CurrentDress;
        seat.CurrentWalkMotion = role.CurrentWalkMotion;
        seat.CurrentIdleMotion = role.CurrentIdleMotion;
        seat.CurrentPet = role.CurrentPet;
        seat.CurrentEntranceSound = role.CurrentEntranceSound;
        seat.VictoryNum = role.VictoryNum;
        seat.FailNum = role.FailNum;
        seat.IsOnline = true;
        if (string.IsNullOrEmpty(room.room.RoomOwnerID))
        {
            room.room.RoomOwnerID = seat.PlayerID;
            seat.IsLeader = true;
        }
        room.room.PlayInfos[index] = seat;
        session.room = room;
        session.channelId = room.channelId;
        return true;
    }

    // single-player mode: the other seats get AI players, who are ready
    private void fillAI(ServerRoom room)
    {
        RoleConfigModel[] roleConfigs = config<RoleConfigs>(Flag.roleConfigPath).RoleConfigModels;
        for (int i = 0; i < room.room.PlayInfos.Length; i++)
        {
            if (!isEmptySeat(room.room.PlayInfos[i]))
            {
                continue;
            }
            RoleConfigModel roleConfig = roleConfigs[random.Next(roleConfigs.Length)];
            RolePlayerInfo ai = new RolePlayerInfo();
            ai.PlayerID = "AI" + (++lastAIId);
            ai.RoleID = roleConfig.RoleID;
            ai.Name = roleConfig.Name;
            ai.IsAI = true;
            ai.IsPrepare = true;
            ai.IsOnline = true;
            room.room.PlayInfos[i] = ai;
        }
    }

    // empties the player's seat and tells the others; an ownerless room passes to the next human,
    // a room of AI players only closes unless the system made it
    private void removeSeat(ServerRoom room, string playerId)
    {
        int index = Array.FindIndex(room.room.PlayInfos, item => !isEmptySeat(item) && item.PlayerID == playerId);
        if (index < 0)
        {
            return;
        }
        room.room.PlayInfos[index] = new RolePlayerInfo();
        RolePlayerInfo nextOwner = room.room.PlayInfos.FirstOrDefault(item => !isEmptySeat(item) && !item.IsAI);
        if (nextOwner == null && !room.room.IsSysCre)
        {
            dic_rooms.Remove(room.room.Id);
            return;
        }
        if (room.room.RoomOwnerID == playerId)
        {
            room.room.RoomOwnerID = null;
            if (nextOwner != null)
            {
                room.room.RoomOwnerID = nextOwner.PlayerID;
                nextOwner.IsLeader = true;
                nextOwner.IsPrepare = false;
            }
        }
        if (nextOwner == null)
        {
            room.room.MRoomState = Room.RoomState.Waiting;
        }
        sendRefreshRoom(room, false, playerId, null, null);
    }

    // the player leaves its room, if it sits in one (exit, kick, a match left, a closed connection)
    public void leaveRoom(Session session)
    {
        ServerRoom room = session.room;
        if (room == null)
        {
            return;
        }
        session.room = null;
        removeSeat(room, session.playerId);
    }

    private void sendJoinRoom(Session session, ServerRoom room)
    {
        MSGResJoinRoom res = new MSGResJoinRoom();
        res.msgFlag = MSGFlag.SUCCESS;
        res.roomInfo = room.room;
        res.channelId = room.channelId;
        res.joinSound = session.role.CurrentEntranceSound;
        session.send(res, MSGType.MSGResJoinRoom);
        sendRefreshRoom(room, true, session.playerId, session.role.CurrentEntranceSound, session);
    }

    private bool hasFreeSeat(ServerRoom room)
    {
        return room.room.PlayInfos.Any(isEmptySeat);
    }
    #endregion

    // pages by room id: next = the rooms after the ids on screen, otherwise the rooms before them
    private void onMSGReqRoomsInfo(Session session, MSGReqRoomsInfo msg)
    {
        List<Room> ls_channelRooms = dic_rooms.Values
            .Where(item => item.channelId == session.channelId && item.room.MBattleMode == Room.BattleMode.Multi)
            .Select(item => item.room).OrderBy(item => item.Id).ToList();
        List<int> ls_shown = msg.roomId ?? new List<int>();
        MSGResRoomsInfo res = new MSGResRoomsInfo();
        res.msgFlag = MSGFlag.SUCCESS;
        if (msg.next)
        {
            int after = ls_shown.Count == 0 ? int.MinValue : ls_shown.Max();
            res.lsRoom = ls_channelRooms.Where(item => item.Id > after).Take(msg.num).ToList();
        }
        else
        {
            int before = ls_shown.Count == 0 ? int.MaxValue : ls_shown.Min();
            res.lsRoom = ls_channelRooms.Where(item => item.Id < before).Reverse().Take(msg.num).Reverse().ToList();
        }
        session.send(res, MSGType.MSGResRoomsInfo);
    }

    // time spheres cost coins as the create panel shows (GameConfig.getNeedMoneyByTNum)
    private void onMSGReqCreateRoom(Session session, MSGReqCreateRoom msg)
    {
        Account account = session.account;
        MapConfigModel map = msg.roomInfo == null ? null : getMapConfig(msg.roomInfo.MapId);
        MSGResCreateRoom res = new MSGResCreateRoom();
        int needMoney = map == null ? 0 : GameConfig.getNeedMoneyByTNum(map.Step, msg.roomInfo.TimeSphereNum);
        if (map == null || session.channelId == null)
        {
            res.msgFlag = MSGFlag.CREATEROOMFAIL;
        }
        else if (account.info.Money < needMoney)
        {
            res.msgFlag = MSGFlag.COINNOTENOUGH;
        }
        else
        {
            leaveRoom(session);
            ServerRoom room = createRoom(session.channelId, map, msg.roomInfo, false);
            takeSeat(room, session);
            if (room.room.MBattleMode == Room.BattleMode.Single)
            {
                fillAI(room);
            }
            if (needMoney > 0)
            {
                account.info.Money -= needMoney;
                sendMoney(account);
            }
            res.msgFlag = MSGFlag.SUCCESS;
            res.roomInfo = room.room;
        }
        session.send(res, MSGType.MSGResCreateRoom);
    }

    private void onMSGReqJoinRoom(Session session, MSGReqJoinRoom msg)
    {
        joinRoom(session, msg.roomID, msg.password, true);
    }

    // seats the player in the room, or answers why not (an invitation skips the password)
    private void joinRoom(Session session, int roomId, string password, bool checkPassword)
    {
        ServerRoom room;
        dic_rooms.TryGetValue(roomId, out room);
        MSGResJoinRoom res = new MSGResJoinRoom();
        if (room == null)
        {
            res.msgFlag = MSGFlag.ROOMNOTEXIST;
        }
        else if (session.room == room)
        {
            res.msgFlag = MSGFlag.PLAYERHASEXIST;
        }
        else if (room.room.MRoomState == Room.RoomState.Playing)
        {
            res.msgFlag = MSGFlag.GAMEHASBEGIN;
        }
        else if (checkPassword && room.password != null && room.password != password)
        {
            res.msgFlag = MSGFlag.PASSWORDWRONG;
        }
        else if (!hasFreeSeat(room))
        {
            res.msgFlag = MSGFlag.ROOMISFULL;
        }
        else
        {
            leaveRoom(session);
            takeSeat(room, session);
            sendJoinRoom(session, room);
            return;
        }
        if (room != null)
        {
            res.roomInfo = room.room;
            res.channelId = room.channelId;
        }
        session.send(res, MSGType.MSGResJoinRoom);
    }

    // any room by its number; roomInfo stays null for an unknown one
    private void onMSGReqSearchRoom(Session session, MSGReqSearchRoom msg)
    {
        ServerRoom room;
        dic_rooms.TryGetValue(msg.roomId, out room);
        MSGResSearchRoom res = new MSGResSearchRoom();
        res.msgFlag = MSGFlag.SUCCESS;
        res.roomInfo = room == null ? null : room.room;
        session.send(res, MSGType.MSGResSearchRoom);
    }

    // a waiting room of the channel with a free seat and no password; with none the system opens one
    private void onMSGReqQuickJoinRoom(Session session, MSGReqQuickJoinRoom msg)
    {
        ServerRoom room = dic_rooms.Values.Where(item => item.channelId == session.channelId && item != session.room
                && item.room.MBattleMode == Room.BattleMode.Multi && item.room.MRoomState == Room.RoomState.Waiting
                && item.password == null && hasFreeSeat(item))
            .OrderBy(item => item.room.Id).FirstOrDefault();
        MSGResQuickJoinRoom res = new MSGResQuickJoinRoom();
        if (session.channelId == null)
        {
            res.msgFlag = MSGFlag.FAIL;
            session.send(res, MSGType.MSGResQuickJoinRoom);
            return;
        }
        leaveRoom(session);
        if (room == null)
        {
            MapConfigModel[] maps = config<MapConfigs>(Flag.mapConfigPath).MapConfigModel;
            MapConfigModel map = maps[random.Next(maps.Length)];
            Room request = new Room();
            request.Name = map.Name;
            request.MGameMode = Room.GameMode.survival;
            request.MBattleMode = Room.BattleMode.Multi;
            room = createRoom(session.channelId, map, request, true);
        }
        takeSeat(room, session);
        sendJoinRoom(session, room);
        res.msgFlag = MSGFlag.SUCCESS;
        session.send(res, MSGType.MSGResQuickJoinRoom);
    }

    private void onMSGReqPrepare(Session session, MSGReqPrepare msg)
    {
        RolePlayerInfo seat = session.room == null ? null : getSeat(session.room, session.playerId);
        if (seat == null || session.room.room.MRoomState != Room.RoomState.Waiting)
        {
            return;
        }
        seat.IsPrepare = msg.isPrepare;
        MSGResPrepare res = new MSGResPrepare();
        res.playerId = session.playerId;
        res.isPrepare = msg.isPrepare;
        sendToRoom(session.room, res, MSGType.MSGResPrepare);
    }

    // the owner starts when every taken seat but its own is ready; every player gets the match
    private void onMSGReqBeginGame(Session session, MSGReqBeginGame msg)
    {
        ServerRoom room = session.room;
        if (room == null || room.room.RoomOwnerID != session.playerId || room.room.MRoomState != Room.RoomState.Waiting
            || room.room.PlayInfos.Any(item => !isEmptySeat(item) && !item.IsLeader && !item.IsPrepare))
        {
            MSGResBeginGame fail = new MSGResBeginGame();
            fail.msgFlag = MSGFlag.STARTGAMEFAIL;
            session.send(fail, MSGType.MSGResBeginGame);
            return;
        }
        GameInfo gameInfo = new GameInfo();
        gameInfo.Id = (++lastGameId).ToString();
        gameInfo.MapID = room.room.MapId;
        gameInfo.GameMode = room.room.MGameMode;
        gameInfo.MBattleMode = room.room.MBattleMode;
        gameInfo.IsTutorial = room.room.IsTutorial;
        List<RolePlayerInfo> ls_players = new List<RolePlayerInfo>();
        for (int i = 0; i < room.room.PlayInfos.Length; i++)
        {
            RolePlayerInfo seat = room.room.PlayInfos[i];
            if (isEmptySeat(seat))
            {
                continue;
            }
            ls_players.Add(seat);
            gameInfo.Dic_path[seat.PlayerID] = "P" + (i + 1);
            gameInfo.Dic_teamindex[seat.PlayerID] = getTeamIndex(room.room.MGameMode, i);
        }
        gameInfo.PlayInfos = ls_players.ToArray();
        room.gameInfo = gameInfo;
        room.room.MRoomState = Room.RoomState.Playing;
        onBeginGame(room);
        MSGResBeginGame res = new MSGResBeginGame();
        res.msgFlag = MSGFlag.SUCCESS;
        res.gameInfo = gameInfo;
        sendToRoom(room, res, MSGType.MSGResBeginGame);
        // back in the room after the match, the players get ready again
        foreach (RolePlayerInfo seat in room.room.PlayInfos)
        {
            seat.IsPrepare = seat.IsAI;
        }
    }

    // the teams of a seat, as the room's seats show them (NewPlayerItemsController.init)
    private static int getTeamIndex(Room.GameMode gameMode, int seatIndex)
    {
        switch (gameMode)
        {
            case Room.GameMode.landlord:
                return seatIndex == 0 ? 1 : 2;
            case Room.GameMode.team:
                return seatIndex < 2 ? 1 : 2;
            default:
                return seatIndex + 1;
        }
    }

    private void onMSGReqExitRoom(Session session, MSGReqExitRoom msg)
    {
        MSGResExitRoom res = new MSGResExitRoom();
        res.msgFlag = session.room == null ? MSGFlag.ROOMNOTEXIST : MSGFlag.SUCCESS;
        leaveRoom(session);
        session.send(res, MSGType.MSGResExitRoom);
    }

    private void onMSGReqKickPlayer(Session session, MSGReqKickPlayer msg)
    {
        ServerRoom room = session.room;
        if (room == null || room.room.RoomOwnerID != session.playerId || msg.playerId == session.playerId
            || room.room.MRoomState != Room.RoomState.Waiting || getSeat(room, msg.playerId) == null)
        {
            return;
        }
        Session kicked = getSession(msg.playerId);
        if (kicked != null && kicked.room == room)
        {
            kicked.room = null;
            MSGReqKickPlayer push = new MSGReqKickPlayer();
            push.playerId = msg.playerId;
            kicked.send(push, MSGType.MSGReqKickPlayer);
            // out of the room as after its own exit: its client goes back to the room list
            MSGResExitRoom exit = new MSGResExitRoom();
            exit.msgFlag = MSGFlag.SUCCESS;
            kicked.send(exit, MSGType.MSGResExitRoom);
        }
        removeSeat(room, msg.playerId);
    }

    // the seat takes the role's current outfit, and the room sees it
    private void onMSGReqInRoomChangeContent(Session session, MSGReqInRoomChangeContent msg)
    {
        RolePlayerInfo seat = session.room == null ? null : getSeat(session.room, session.playerId);
        if (seat == null)
        {
            return;
        }
        seat.CurrentDress = session.role.CurrentDress;
        seat.CurrentWalkMotion = session.role.CurrentWalkMotion;
        seat.CurrentIdleMotion = session.role.CurrentIdleMotion;
        seat.CurrentPet = session.role.CurrentPet;
        seat.CurrentEntranceSound = session.role.CurrentEntranceSound;
        MSGResInRoomChangeContent res = new MSGResInRoomChangeContent();
        res.playerId = session.playerId;
        res.currentDress = seat.CurrentDress;
        res.currentIdleMotion = seat.CurrentIdleMotion;
        res.currentPet = seat.CurrentPet;
        sendToRoom(session.room, res, MSGType.MSGResInRoomChangeContent);
    }
}
