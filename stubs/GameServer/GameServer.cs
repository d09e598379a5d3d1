// Stand-in for the game's server: connections, packets, the handler registry and the sessions
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using TcpLabCommon;

/// <summary>
/// One TCP connection of a client, with what the server knows of its player.
/// </summary>
public partial class Session
{
    public TcpClient client;
    public NetPacketTcpAsynService service;
    // set by login
    public Account account;
    // the role in use, set by entering the hall
    public RolePlayerInfo role;
    // the channel whose hall the player is in
    public string channelId;
    // the room the player sits in
    public ServerRoom room;
    public bool closed;

    public string playerId
    {
        get { return account == null ? null : account.info.Id; }
    }

    public void send(object msg, MSGType msgType)
    {
        if (closed)
        {
            return;
        }
        try
        {
            service.SendObject(msg, msgType);
        }
        catch (Exception)
        {
            // a broken connection ends through the service's connectErrorEvent
        }
    }

    public void close()
    {
        client.Close();
    }
}

/// <summary>
/// The server: every COMPLEX packet goes by its MSGType to the handler registered with on(), one
/// handler at a time under stateLock. Areas live in partial files (Accounts, Rooms, and later
/// Match, Shop, Friends) and register their handlers from their init methods.
/// </summary>
public partial class GameServer
{
    private int tcpPort;
    private int udpPort;
    private int httpPort;
    private string webRoot;
    private string resourcesDir;

    private TcpListener tcpListener;
    private UdpClient udpClient;
    // the sender of the datagram being handled
    private IPEndPoint udpSender;
    private bool running;

    // the state of all areas is touched only under this lock
    public readonly object stateLock = new object();
    private Dictionary<MSGType, Action<Session, MemoryStream>> dic_handlers = new Dictionary<MSGType, Action<Session, MemoryStream>>();
    private Dictionary<string, object> dic_configs = new Dictionary<string, object>();
    public List<Session> ls_sessions = new List<Session>();

    // runs under stateLock when a connection ends
    public event Action<Session> sessionClosed;

    public TextWriter log = Console.Error;

    public GameServer(int tcpPort, int udpPort, int httpPort, string webRoot, string resourcesDir)
    {
        this.tcpPort = tcpPort;
        this.udpPort = udpPort;
        this.httpPort = httpPort;
        this.webRoot = webRoot;
        this.resourcesDir = resourcesDir;
        initAccounts();
        initRooms();
        initMatch();
        initShop();
        initFriends();
        initSession();
    }

    partial void initMatch();
    partial void initShop();
    partial void initFriends();
    partial void initSession();

    public void Start()
    {
        tcpListener = new TcpListener(IPAddress.Loopback, tcpPort);
        tcpListener.Start();
        udpClient = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
        running = true;
        new Thread(acceptLoop) { IsBackground = true, Name = "GameServer tcp" }.Start();
        new Thread(udpLoop) { IsBackground = true, Name = "GameServer udp" }.Start();
        startWeb();
    }

    public void Stop()
    {
        running = false;
        tcpListener.Stop();
        udpClient.Close();
        stopWeb();
        lock (stateLock)
        {
            foreach (Session session in ls_sessions.ToArray())
            {
                session.close();
            }
        }
    }

    #region handler registry
    public void on(MSGType msgType, Action<Session, MemoryStream> handler)
    {
        lock (stateLock)
        {
            dic_handlers[msgType] = handler;
        }
    }

    // the same, with the body read as the message class T
    public void on<T>(MSGType msgType, Action<Session, T> handler)
    {
        on(msgType, (session, ms) => handler(session, Serializer.Deserialize<T>(ms)));
    }

    // session is null for packets that came over UDP
    private void dispatch(Session session, MSGType msgType, MemoryStream ms)
    {
        lock (stateLock)
        {
            Action<Session, MemoryStream> handler;
            if (!dic_handlers.TryGetValue(msgType, out handler))
            {
                log.WriteLine("GameServer: no handler for " + msgType);
                return;
            }
            try
            {
                handler(session, ms);
            }
            catch (Exception e)
            {
                log.WriteLine("GameServer: " + msgType + " failed: " + e);
            }
        }
    }
    #endregion

    #region sending
    public void sendTo(IEnumerable<Session> sessions, object msg, MSGType msgType)
    {
        foreach (Session session in sessions)
        {
            session.send(msg, msgType);
        }
    }

    public List<Session> sessionsInChannel(string channelId)
    {
        return ls_sessions.FindAll(item => item.channelId != null && item.channelId == channelId);
    }
    #endregion

    #region TCP
    private void acceptLoop()
    {
        while (running)
        {
            TcpClient client;
            try
            {
                client = tcpListener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            Session session = new Session();
            session.client = client;
            session.service = new NetPacketTcpAsynService(client.GetStream());
            session.service.OnReceivedPacket += (packet, service) => onPacket(session, packet);
            session.service.connectErrorEvent += () => closeSession(session);
            lock (stateLock)
            {
                ls_sessions.Add(session);
            }
            session.service.ReceivePacket();
        }
    }

    private void onPacket(Session session, NetPacket packet)
    {
        if (packet.PacketHead.PType != PacketType.COMPLEX)
        {
            return;
        }
        dispatch(session, packet.PacketHead.MType, (MemoryStream)packet.Data);
    }

    private void closeSession(Session session)
    {
        lock (stateLock)
        {
            if (session.closed)
            {
                return;
            }
            session.closed = true;
            session.client.Close();
            ls_sessions.Remove(session);
            if (sessionClosed != null)
            {
                sessionClosed(session);
            }
        }
    }
    #endregion

    #region UDP
    // datagrams framed as NetPacketUdpAsynService sends them: the 16-byte head, then the body
    private void udpLoop()
    {
        while (running)
        {
            byte[] data;
            IPEndPoint remote = null;
            try
            {
                data = udpClient.Receive(ref remote);
            }
            catch (Exception)
            {
                if (!running)
                {
                    return;
                }
                continue;
            }
            if (data.Length < NetPacketHead.HEAD_SIZE)
            {
                continue;
            }
            PacketType packetType = (PacketType)BitConverter.ToInt32(data, 4);
            MSGType msgType = (MSGType)BitConverter.ToInt32(data, 8);
            int len = BitConverter.ToInt32(data, 12);
            if (packetType != PacketType.COMPLEX || len < 0 || len > data.Length - NetPacketHead.HEAD_SIZE)
            {
                continue;
            }
            udpSender = remote;
            dispatch(null, msgType, new MemoryStream(data, NetPacketHead.HEAD_SIZE, len));
        }
    }

    // an answer to the datagram being handled, to the address it came from
    public void sendUdp(object msg, MSGType msgType)
    {
        new NetPacketUdpAsynService(udpClient, udpSender).SendObject(msg, msgType);
    }
    #endregion

    #region configs
    // a config of the resources folder (a Flag path), read once with the project's classes
    public T config<T>(string path) where T : class
    {
        object obj;
        if (!dic_configs.TryGetValue(path, out obj))
        {
            obj = new XmlSerializerUtils<T>().Deserialize(Path.Combine(resourcesDir, path));
            dic_configs[path] = obj;
        }
        return (T)obj;
    }
    #endregion
}
