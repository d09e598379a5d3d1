// Stand-in for the game's server: friends, friend requests, online states, room invitations and chat
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using TcpLabCommon;

public partial class GameServer
{
    // a friend request not answered yet
    private class FriendRequest
    {
        public RolePlayerInfo from;
        public RolePlayerInfo to;
    }

    // the friends of each role (by roleKey); both roles list each other
    private Dictionary<string, List<RolePlayerInfo>> dic_friends = new Dictionary<string, List<RolePlayerInfo>>();
    private List<FriendRequest> ls_friendRequests = new List<FriendRequest>();
    // invitations sent and not answered yet
    private List<MSGReqInviteFriend> ls_invites = new List<MSGReqInviteFriend>();

    partial void initFriends()
    {
        on<MSGReqMyFriend>(MSGType.MSGReqMyFriend, onMSGReqMyFriend);
        on<MSGReqOffLineFriend>(MSGType.MSGReqOffLineFriend, onMSGReqOffLineFriend);
        on<MSGReqSearchFriend>(MSGType.MSGReqSearchFriend, onMSGReqSearchFriend);
        on<MSGReqAddFriend>(MSGType.MSGReqAddFriend, onMSGReqAddFriend);
        on<MSGResAddFriend>(MSGType.MSGResAddFriend, onMSGResAddFriend);
        on<MSGReqDelFriend>(MSGType.MSGReqDelFriend, onMSGReqDelFriend);
        on<MSGReqInviteFriend>(MSGType.MSGReqInviteFriend, onMSGReqInviteFriend);
        on<MSGAgreeInviteFriend>(MSGType.MSGAgreeInviteFriend, onMSGAgreeInviteFriend);
        on<MSGTalk>(MSGType.MSGTalk, onMSGTalk);
        watchOnline(MSGType.MSGReqEnterHall);
        watchOnline(MSGType.MSGReqLeaveHall);
        sessionClosed += session =>
        {
            if (session.role != null && session.channelId != null)
            {
                roleChanged(session.role, null);
            }
        };
    }

    #region helpers
    private static string roleKey(RolePlayerInfo role)
    {
        return role.PlayerID + "|" + role.RoleID;
    }

    public RolePlayerInfo getRole(string playerId, string roleId)
    {
        Account account = getAccountById(playerId);
        RolePlayerInfo role = null;
        if (account != null)
        {
            account.info.Dic_allRolesInfo.TryGetValue(roleId ?? string.Empty, out role);
        }
        return role;
    }

    // the role a connection plays in the hall (or in a room or match of it), or null
    private static RolePlayerInfo onlineRole(Session session)
    {
        return session.channelId == null || session.account == null || session.account.session != session ? null : session.role;
    }

    // the connection playing this role, or null when the role is offline
    private Session roleSession(RolePlayerInfo role)
    {
        Session session = getSession(role.PlayerID);
        return session != null && onlineRole(session) == role ? session : null;
    }

    private List<RolePlayerInfo> friendsOf(RolePlayerInfo role)
    {
        List<RolePlayerInfo> ls_roles;
        if (!dic_friends.TryGetValue(roleKey(role), out ls_roles))
        {
            ls_roles = new List<RolePlayerInfo>();
            dic_friends[roleKey(role)] = ls_roles;
        }
        return ls_roles;
    }

    private bool isFriend(RolePlayerInfo role, RolePlayerInfo other)
    {
        return friendsOf(role).Contains(other);
    }

    // what a client is told of a role: a copy with its online state
    private RolePlayerInfo friendInfo(RolePlayerInfo role)
    {
        RolePlayerInfo info = Serializer.DeepClone(role);
        info.IsOnline = roleSession(role) != null;
        return info;
    }

    // the online friends of a role that went offline or came online hear of it: one change as
    // MSGResUpdateFriendOL, the two of a role switch as MSGUpdateMyFriend
    private void roleChanged(RolePlayerInfo before, RolePlayerInfo after)
    {
        List<FriendUpdateInfo> ls_changes = new List<FriendUpdateInfo>();
        if (before != null)
        {
            ls_changes.Add(new FriendUpdateInfo { playerId = before.PlayerID, roleId = before.RoleID, isOnline = false });
        }
        if (after != null)
        {
            ls_changes.Add(new FriendUpdateInfo { playerId = after.PlayerID, roleId = after.RoleID, isOnline = true });
        }
        foreach (Session session in ls_sessions)
        {
            RolePlayerInfo role = onlineRole(session);
            if (role == null)
            {
                continue;
            }
            List<FriendUpdateInfo> ls_told = ls_changes.Where(item => friendsOf(role).Any(friend => friend.PlayerID == item.playerId && friend.RoleID == item.roleId)).ToList();
            if (ls_told.Count == 1)
            {
                MSGResUpdateFriendOL msg = new MSGResUpdateFriendOL();
                msg.playerId = ls_told[0].playerId;
                msg.roleId = ls_told[0].roleId;
                msg.isOnline = ls_told[0].isOnline;
                session.send(msg, MSGType.MSGResUpdateFriendOL);
            }
            else if (ls_told.Count > 1)
            {
                MSGUpdateMyFriend msg = new MSGUpdateMyFriend();
                foreach (FriendUpdateInfo item in ls_told)
                {
                    msg.dic_friends[item.playerId + "|" + item.roleId] = item;
                }
                session.send(msg, MSGType.MSGUpdateMyFriend);
            }
        }
    }

    // runs the handler another area registered and tells the friends when the role in the hall changed
    private void watchOnline(MSGType msgType)
    {
        Action<Session, MemoryStream> handler = dic_handlers[msgType];
        dic_handlers[msgType] = (session, ms) =>
        {
            RolePlayerInfo before = onlineRole(session);
            handler(session, ms);
            RolePlayerInfo after = onlineRole(session);
            if (before != after)
            {
                roleChanged(before, after);
            }
        };
    }

    private MSGReqAddFriend requestMessage(FriendRequest request)
    {
        MSGReqAddFriend msg = new MSGReqAddFriend();
        msg.friendPlayerId = request.to.PlayerID;
        msg.friendRoleId = request.to.RoleID;
        msg.rolePlayerInfo = friendInfo(request.from);
        return msg;
    }
    #endregion

    private void onMSGReqMyFriend(Session session, MSGReqMyFriend msg)
    {
        MSGResMyFriend res = new MSGResMyFriend();
        if (session.role == null)
        {
            res.msgFlag = MSGFlag.FAIL;
        }
        else
        {
            res.msgFlag = MSGFlag.SUCCESS;
            res.rolePlayerInfo = friendsOf(session.role).Select(friendInfo).ToList();
        }
        session.send(res, MSGType.MSGResMyFriend);
    }

    // the requests to this role not answered yet: also those pushed while its hall was still loading
    private void onMSGReqOffLineFriend(Session session, MSGReqOffLineFriend msg)
    {
        MSGResOffLineFriend res = new MSGResOffLineFriend();
        res.msgFlag = session.role == null ? MSGFlag.FAIL : MSGFlag.SUCCESS;
        foreach (FriendRequest request in ls_friendRequests.Where(item => item.to == session.role))
        {
            res.ls_addFriends.Add(requestMessage(request));
        }
        session.send(res, MSGType.MSGResOffLineFriend);
    }

    // the roles of other players whose name holds the text
    private void onMSGReqSearchFriend(Session session, MSGReqSearchFriend msg)
    {
        string name = (msg.roleName ?? string.Empty).Trim();
        MSGResSearchFriend res = new MSGResSearchFriend();
        res.rolePlayerInfo = dic_accounts.Values.Where(item => item.info.Id != session.playerId)
            .SelectMany(item => item.info.Dic_allRolesInfo.Values)
            .Where(item => name.Length > 0 && item.Name != null && item.Name.Contains(name))
            .Select(friendInfo).ToList();
        res.msgFlag = res.rolePlayerInfo.Count == 0 ? MSGFlag.PLAYERNOTEXIST : MSGFlag.SUCCESS;
        session.send(res, MSGType.MSGResSearchFriend);
    }

    // kept until answered; the other role gets it now if online, else when it asks on entering the hall
    private void onMSGReqAddFriend(Session session, MSGReqAddFriend msg)
    {
        RolePlayerInfo from = session.role;
        RolePlayerInfo to = getRole(msg.friendPlayerId, msg.friendRoleId);
        if (from == null || to == null || to.PlayerID == from.PlayerID || isFriend(from, to)
            || ls_friendRequests.Any(item => item.from == from && item.to == to))
        {
            return;
        }
        FriendRequest request = new FriendRequest();
        request.from = from;
        request.to = to;
        ls_friendRequests.Add(request);
        Session target = roleSession(to);
        if (target != null)
        {
            target.send(requestMessage(request), MSGType.MSGReqAddFriend);
        }
    }

    // the asked role answers; the asking one hears the answer if online
    private void onMSGResAddFriend(Session session, MSGResAddFriend msg)
    {
        FriendRequest request = ls_friendRequests.FirstOrDefault(item => item.to == session.role
            && item.from.PlayerID == msg.friendPlayerId && item.from.RoleID == msg.friendRoleId);
        if (request == null)
        {
            return;
        }
        ls_friendRequests.Remove(request);
        if (msg.isAgree && !isFriend(request.from, request.to))
        {
            friendsOf(request.from).Add(request.to);
            friendsOf(request.to).Add(request.from);
        }
        Session asker = roleSession(request.from);
        if (asker != null)
        {
            MSGResAddFriend res = new MSGResAddFriend();
            res.friendPlayerId = request.to.PlayerID;
            res.friendRoleId = request.to.RoleID;
            res.isAgree = msg.isAgree;
            res.rolePlayerInfo = friendInfo(request.to);
            asker.send(res, MSGType.MSGResAddFriend);
        }
    }

    // both lose each other; the other role is told who deleted it
    private void onMSGReqDelFriend(Session session, MSGReqDelFriend msg)
    {
        RolePlayerInfo me = session.role;
        RolePlayerInfo friend = getRole(msg.friendPlayerId, msg.friendRoleId);
        if (me == null || friend == null || !isFriend(me, friend))
        {
            return;
        }
        friendsOf(me).Remove(friend);
        friendsOf(friend).Remove(me);
        Session target = roleSession(friend);
        if (target != null)
        {
            MSGReqDelFriend push = new MSGReqDelFriend();
            push.friendPlayerId = friend.PlayerID;
            push.friendRoleId = friend.RoleID;
            push.myPlayerId = me.PlayerID;
            push.myRoleId = me.RoleID;
            target.send(push, MSGType.MSGReqDelFriend);
        }
    }

    // a player in a room asks a friend online into it
    private void onMSGReqInviteFriend(Session session, MSGReqInviteFriend msg)
    {
        RolePlayerInfo friend = getRole(msg.playerId, msg.roleId);
        Session target = friend == null ? null : roleSession(friend);
        if (session.role == null || target == null || !isFriend(session.role, friend) || session.room == null || session.room.room.Id != msg.roomId)
        {
            return;
        }
        MSGReqInviteFriend push = new MSGReqInviteFriend();
        push.channelId = session.room.channelId;
        push.roomId = msg.roomId;
        push.myRoleName = session.role.Name;
        push.playerId = friend.PlayerID;
        push.roleId = friend.RoleID;
        ls_invites.RemoveAll(item => item.playerId == push.playerId && item.roleId == push.roleId && item.roomId == push.roomId);
        ls_invites.Add(push);
        target.send(push, MSGType.MSGReqInviteFriend);
    }

    // yes to an invitation: the player takes a seat in the room, as joining it does (no password asked)
    private void onMSGAgreeInviteFriend(Session session, MSGAgreeInviteFriend msg)
    {
        MSGReqInviteFriend invite = session.role == null ? null : ls_invites.FirstOrDefault(item => item.playerId == session.playerId
            && item.roleId == session.role.RoleID && item.roomId == msg.roomId);
        if (invite == null)
        {
            return;
        }
        ls_invites.Remove(invite);
        if (!msg.agree)
        {
            return;
        }
        joinRoom(session, msg.roomId, null, false);
    }

    // chat comes over UDP with no connection: the sender is the online player it names, and the
    // line goes over TCP to the others of its hall, of its room, or to the one friend
    private void onMSGTalk(Session udp, MSGTalk msg)
    {
        ChatInfo chatInfo = msg.chatInfo;
        Session sender = chatInfo == null ? null : getSession(chatInfo.SenderPlayerID);
        RolePlayerInfo role = sender == null ? null : onlineRole(sender);
        if (role == null)
        {
            return;
        }
        chatInfo.SenderRoleID = role.RoleID;
        chatInfo.SenderName = role.Name;
        chatInfo.MSendType = ChatInfo.SendType.Receive;
        msg.channelId = sender.channelId;
        List<Session> ls_to = new List<Session>();
        switch (chatInfo.MContentType)
        {
            case ChatInfo.ContentType.Hall:
                ls_to = sessionsInChannel(sender.channelId);
                break;
            case ChatInfo.ContentType.Room:
                if (sender.room != null && sender.room.room.Id == msg.roomId)
                {
                    ls_to = roomSessions(sender.room);
                }
                break;
            case ChatInfo.ContentType.Private:
                RolePlayerInfo friend = getRole(chatInfo.ReceiverPlayerID, chatInfo.ReceiverRoleID);
                Session target = friend == null || !isFriend(role, friend) ? null : roleSession(friend);
                if (target != null)
                {
                    ls_to.Add(target);
                }
                break;
        }
        sendTo(ls_to.Where(item => item != sender).ToList(), msg, MSGType.MSGTalk);
    }
}
