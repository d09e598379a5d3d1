// Stand-in for the game's server: accounts, roles, channels and the hall (login and choose-role scenes)
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TcpLabCommon;

/// <summary>
/// A registered account. info is what the client gets at login: id, name, coins (Money),
/// diamonds, props (Dic_allProps) and roles; the password stays here and is never sent.
/// </summary>
public partial class Account
{
    public string userName;
    public string password;
    public PlayerInfo info;
    // the connection logged in with this account, or null
    public Session session;
}

public partial class GameServer
{
    private Dictionary<string, Account> dic_accounts = new Dictionary<string, Account>();
    private Dictionary<string, Account> dic_accountsById = new Dictionary<string, Account>();
    private int lastPlayerId = 10000;

    private void initAccounts()
    {
        on<MSGReqRegist>(MSGType.MSGReqRegist, onMSGReqRegist);
        on<MSGReqLogin>(MSGType.MSGReqLogin, onMSGReqLogin);
        on<MSGReqCreateRole>(MSGType.MSGReqCreateRole, onMSGReqCreateRole);
        on<MSGReqGetAllChannelNum>(MSGType.MSGReqGetAllChannelNum, onMSGReqGetAllChannelNum);
        on<MSGReqGetAChannelNum>(MSGType.MSGReqGetAChannelNum, onMSGReqGetAChannelNum);
        on<MSGReqGetServerNum>(MSGType.MSGReqGetServerNum, onMSGReqGetServerNum);
        on<MSGReqEnterHall>(MSGType.MSGReqEnterHall, onMSGReqEnterHall);
        on<MSGReqLeaveHall>(MSGType.MSGReqLeaveHall, onMSGReqLeaveHall);
        sessionClosed += session =>
        {
            if (session.account != null && session.account.session == session)
            {
                session.account.session = null;
            }
        };
    }

    #region lookups
    public Account getAccountById(string playerId)
    {
        Account account;
        dic_accountsById.TryGetValue(playerId ?? string.Empty, out account);
        return account;
    }

    // the session of a player (PlayerInfo.Id, the PlayerID of its roles), or null when offline
    public Session getSession(string playerId)
    {
        Account account = getAccountById(playerId);
        return account == null ? null : account.session;
    }

    // the account that uses this name for itself or one of its roles
    public Account getAccountByName(string name)
    {
        return dic_accounts.Values.FirstOrDefault(item => item.info.Name == name || item.info.Dic_allRolesInfo.Values.Any(role => role.Name == name));
    }

    public ChannelConfigModel[] channels()
    {
        return config<ChannelConfigs>(Flag.channelConfigPath).ChannelConfigModel;
    }

    public RoleConfigModel getRoleConfig(string roleId)
    {
        return config<RoleConfigs>(Flag.roleConfigPath).RoleConfigModels.FirstOrDefault(item => item.RoleID == roleId);
    }

    // pushes the account's coins and diamonds to its client
    public void sendMoney(Account account)
    {
        if (account.session == null)
        {
            return;
        }
        MSGUpdateMoney msg = new MSGUpdateMoney();
        msg.coin = account.info.Money;
        msg.diamond = account.info.Diamond;
        account.session.send(msg, MSGType.MSGUpdateMoney);
    }
    #endregion

    private Account createAccount(string userName, string password, bool guest)
    {
        PlayerConfigs playerConfigs = config<PlayerConfigs>(Flag.playerFilePath);
        Account account = new Account();
        account.userName = userName;
        account.password = password;
        account.info = new PlayerInfo();
        account.info.Id = (++lastPlayerId).ToString();
        account.info.Money = playerConfigs.Money;
        account.info.Diamond = playerConfigs.Diamond;
        account.info.IsGuest = guest;
        if (playerConfigs.PropsCards != null)
        {
            foreach (PlayerConfigs.PropsCard propsCard in playerConfigs.PropsCards)
            {
                account.info.Dic_allProps[propsCard.name] = propsCard.number;
            }
        }
        dic_accounts[userName] = account;
        dic_accountsById[account.info.Id] = account;
        return account;
    }

    private RolePlayerInfo addRole(Account account, string roleId, string name)
    {
        RolePlayerInfo role = new RolePlayerInfo();
        role.PlayerID = account.info.Id;
        role.RoleID = roleId;
        role.Name = name;
        account.info.Dic_allRolesInfo[roleId] = role;
        // the first role names the account and is its last role until the hall says otherwise
        if (string.IsNullOrEmpty(account.info.Name))
        {
            account.info.Name = name;
        }
        if (string.IsNullOrEmpty(account.info.RoleID))
        {
            account.info.RoleID = roleId;
        }
        return role;
    }

    private void onMSGReqRegist(Session session, MSGReqRegist msg)
    {
        MSGResRegist res = new MSGResRegist();
        res.msgFlag = refuseAccount(msg.userName, msg.password);
        if (res.msgFlag == null)
        {
            createAccount(msg.userName, msg.password, msg.guest);
            res.msgFlag = MSGFlag.SUCCESS;
        }
        session.send(res, MSGType.MSGResRegist);
    }

    // why a user name and password can make no account (registering or binding a guest), or null
    private string refuseAccount(string userName, string password)
    {
        if (string.IsNullOrEmpty(userName))
        {
            return MSGFlag.ACCOUNTNOTAllOW;
        }
        if (string.IsNullOrEmpty(password))
        {
            return MSGFlag.PASSWORDNOTAllOW;
        }
        return dic_accounts.ContainsKey(userName) ? MSGFlag.ACCOUNTHASEXIST : null;
    }

    private void onMSGReqLogin(Session session, MSGReqLogin msg)
    {
        MSGResLogin res = new MSGResLogin();
        Account account;
        if (!dic_accounts.TryGetValue(msg.userName ?? string.Empty, out account))
        {
            res.msgFlag = MSGFlag.NOUSER;
        }
        else if (account.password != msg.password)
        {
            res.msgFlag = MSGFlag.PASSWORDWRONG;
        }
        else
        {
            // a second login of the account ends the first connection
            if (account.session != null && account.session != session)
            {
                account.session.close();
            }
            if (session.account != null && session.account != account && session.account.session == session)
            {
                session.account.session = null;
            }
            account.session = session;
            session.account = account;
            res.msgFlag = MSGFlag.SUCCESS;
            res.myInfo = account.info;
        }
        session.send(res, MSGType.MSGResLogin);
    }

    private void onMSGReqCreateRole(Session session, MSGReqCreateRole msg)
    {
        Account account = session.account;
        MSGResCreateRole res = new MSGResCreateRole();
        res.roleId = msg.roleId;
        res.name = msg.name;
        if (getRoleConfig(msg.roleId) == null)
        {
            res.msgFlag = MSGFlag.FAIL;
        }
        else if (account.info.Dic_allRolesInfo.ContainsKey(msg.roleId))
        {
            res.msgFlag = MSGFlag.ROLEHASEXIST;
        }
        else if (string.IsNullOrEmpty(msg.name))
        {
            res.msgFlag = MSGFlag.NAMENOTAllOW;
        }
        else if (getAccountByName(msg.name) != null)
        {
            res.msgFlag = MSGFlag.NAMEHASEXIST;
        }
        else
        {
            addRole(account, msg.roleId, msg.name);
            res.msgFlag = MSGFlag.SUCCESS;
        }
        session.send(res, MSGType.MSGResCreateRole);
    }

    private void onMSGReqGetAllChannelNum(Session session, MSGReqGetAllChannelNum msg)
    {
        MSGResGetAllChannelNum res = new MSGResGetAllChannelNum();
        foreach (ChannelConfigModel channel in channels())
        {
            res.dic_channelCap[channel.Id] = sessionsInChannel(channel.Id).Count;
        }
        session.send(res, MSGType.MSGResGetAllChannelNum);
    }

    private void onMSGReqGetAChannelNum(Session session, MSGReqGetAChannelNum msg)
    {
        MSGResGetAChannelNum res = new MSGResGetAChannelNum();
        res.number = sessionsInChannel(msg.channelId).Count;
        session.send(res, MSGType.MSGResGetAChannelNum);
    }

    // asked over UDP by the login screen's server list: this server's entry of the web root's
    // server.xml (the one with its UDP port) and the players logged in now
    private void onMSGReqGetServerNum(Session udp, MSGReqGetServerNum msg)
    {
        ServerConfigs serverConfigs = new XmlSerializerUtils<ServerConfigs>().Deserialize(Path.Combine(webRoot, "android", "server.xml"));
        ServerConfigModel own = serverConfigs.ServerConfigModel.FirstOrDefault(item => item.UdpRemotePort == udpPort);
        if (own == null)
        {
            return;
        }
        MSGResGetServerNum res = new MSGResGetServerNum();
        res.serverId = own.Id;
        res.currentNum = ls_sessions.Count(item => item.account != null);
        sendUdp(res, MSGType.MSGResGetServerNum);
    }

    // a new player names the account here; a role the account lacks is added with its name
    private void onMSGReqEnterHall(Session session, MSGReqEnterHall msg)
    {
        Account account = session.account;
        ChannelConfigModel channel = channels().FirstOrDefault(item => item.Id == msg.channelID);
        string name = msg.newPlayer ? msg.playerName : account.info.Name;
        MSGResEnterHall res = new MSGResEnterHall();
        res.roleId = msg.roleId;
        if (channel == null || getRoleConfig(msg.roleId) == null)
        {
            res.msgFlag = MSGFlag.FAIL;
        }
        else if (sessionsInChannel(channel.Id).Count(item => item != session) >= channel.MaxPlayerNums)
        {
            res.msgFlag = MSGFlag.CHANNELHASFULL;
        }
        else if (string.IsNullOrEmpty(name) && (msg.newPlayer || !account.info.Dic_allRolesInfo.ContainsKey(msg.roleId)))
        {
            res.msgFlag = MSGFlag.NAMENOTAllOW;
        }
        else if (msg.newPlayer && getAccountByName(name) != null && getAccountByName(name) != account)
        {
            res.msgFlag = MSGFlag.PLAYNAMEHASEXIST;
        }
        else
        {
            if (msg.newPlayer)
            {
                account.info.Name = name;
            }
            RolePlayerInfo role;
            if (!account.info.Dic_allRolesInfo.TryGetValue(msg.roleId, out role))
            {
                role = addRole(account, msg.roleId, name);
            }
            account.info.RoleID = msg.roleId;
            session.role = role;
            session.channelId = channel.Id;
            res.msgFlag = MSGFlag.SUCCESS;
        }
        if (channel != null)
        {
            res.currentPlayerNum = sessionsInChannel(channel.Id).Count;
        }
        session.send(res, MSGType.MSGResEnterHall);
    }

    private void onMSGReqLeaveHall(Session session, MSGReqLeaveHall msg)
    {
        leaveRoom(session);
        session.channelId = null;
    }
}
