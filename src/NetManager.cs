/*
 * Connects a Unity client to a server over TCP and UDP and routes incoming packets to handlers
 * keyed by MSGType. Awake stores the single instance and starts a UDP receiver on an OS-chosen
 * local port. beginConnect then opens the TCP connection and, only if that succeeds, prepares the
 * UDP sender toward the server. Packets from the TCP service and the UDP receivers pass through
 * the same kind of switch, where COMPLEX packets look up a handler through getMsgHandler and queue
 * it on ThreadEventQueueUtils. SendObject, SendText and the two-argument SendUdpObject need
 * beginConnect to have succeeded first, because they use services created there.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;
using TcpLabCommon;
using System.Collections.Generic;

public class NetManager : MonoBehaviour {

    private Socket clientSocket;
    private NetworkStream netStream;

    private NetPacketUdpAsynService udpRemoteService;
    private NetPacketUdpAsynService localRemoteService;
    private NetPacketUdpAsynService udpGetNumRemoteService;

    private UdpClient udpClient;
    private UdpClient udpRemoteClient;
    private UdpClient udpGetNumRemoteClient;
    /// <summary>
    /// Created on first access with no local endpoint, so the socket gets its local port from the
    /// OS when it first sends. Every SendUdpObject call that names an address shares this one
    /// client.
    /// </summary>
    public UdpClient UdpGetNumRemoteClient
    {
        get {
            if (null == udpGetNumRemoteClient)
            {
                udpGetNumRemoteClient = new UdpClient();
            }
            return udpGetNumRemoteClient;
        }
    }

    private NetPacketTcpAsynService tcpRemotePacketServiceClient;

    public delegate void MsgHandler(object obj);

    // 记录服务端IP、端口信息
    private string RemoteTcpServerIp = "192.168.1.111";
    private string RemoteUdpServerIp = "192.168.1.111";
    private int RemoteServerPort = 6000;
    private int udpRemotePort = 8000;
    private int udpLocalPort = 9000;

    /// <summary>
    /// Set in Awake, so getInstance returns null until some NetManager has woken, and the last one
    /// to wake replaces any earlier one.
    /// </summary>
    private static NetManager instance;

    /// <summary>
    /// Two handler tables. dic_msgs is filled by registMsg and emptied by unRegistMsg and clearMsg.
    /// dic_unregmsgs is only ever added to by registUnDesMsg, so its entries outlive clearMsg.
    /// </summary>
    private Dictionary<MSGType, MsgHandler> dic_msgs = new Dictionary<MSGType, MsgHandler>();
    private Dictionary<MSGType, MsgHandler> dic_unregmsgs = new Dictionary<MSGType, MsgHandler>();

    public static NetManager getInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
        // 初始化UDP
        initUdpFromServer();
    }

    /// <summary>
    /// Stores the addresses and ports before connecting because connect and initUdp read them from
    /// the fields. Returns false without touching UDP when the TCP connect fails. A later call with
    /// a different UDP address keeps the first UDP service, since initUdp builds it only while
    /// udpClient is null.
    /// </summary>
    public bool beginConnect(string RemoteTcpServerIp, string RemoteUdpServerIp, int RemoteServerPort, int udpRemotePort)
    {
        this.RemoteTcpServerIp = RemoteTcpServerIp;
        this.RemoteUdpServerIp = RemoteUdpServerIp;
        this.RemoteServerPort = RemoteServerPort;
        this.udpRemotePort = udpRemotePort;
        
        if (connect())
        {
            initUdp();
            return true;
        }
        return false;
    }
    private void initUdp()
    {
        if (null == udpClient)
        {
            IPEndPoint udpRemoteEP = new IPEndPoint(IPAddress.Parse(RemoteUdpServerIp), udpRemotePort);
            udpClient = new UdpClient();
            udpRemoteService = new NetPacketUdpAsynService(udpClient, udpRemoteEP);
        }
    }
    private void initUdpFromServer()
    {
        // Port 0 lets the OS pick a free local port. The local udpClient here is separate from the
        // field of that name, so stop and initUdp never see it.
        IPEndPoint localIpep = new IPEndPoint(IPAddress.Any, 0);
        UdpClient udpClient = new UdpClient(localIpep);
        localRemoteService = new NetPacketUdpAsynService(udpClient, localIpep);
        localRemoteService.OnReceivedPacket += localRemoteService_OnReceivedPacket;
        localRemoteService.ReceivePacket();
    }

    /// <summary>
    /// For COMPLEX packets the handler is not run here; it is queued through ThreadEventQueueUtils,
    /// with packet.Data captured for when the action runs. STRING packets are only logged, and
    /// BINARY packets and COMPLEX types with no handler are dropped.
    /// </summary>
    void localRemoteService_OnReceivedPacket(NetPacket packet, NetPacketUdpAsynService netPacketUdpAsynService)
    {
        switch (packet.PacketHead.PType)
        {
            case PacketType.STRING:
                {
                    Debug.Log(packet.Data.ToString());
                    break;
                }
            case PacketType.BINARY:
                break;
            case PacketType.COMPLEX:
                {
                    MsgHandler msgProc = getMsgHandler(packet.PacketHead.MType);
                    if (null != msgProc)
                    {
                        ThreadEventQueueUtils.instance.addAction(delegate { msgProc(packet.Data); });
                    }
                    break;
                }
        }
    }

    #region TCP 通信
    public bool connect()
    {
        // A socket that already exists counts as connected, so repeated calls return true without
        // reconnecting. stop clears clientSocket so that the next call builds a fresh connection.
        if (null == clientSocket)
        {
            // 初始化
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                clientSocket.Connect(IPAddress.Parse(RemoteTcpServerIp), RemoteServerPort);
                netStream = new NetworkStream(clientSocket);
                tcpRemotePacketServiceClient = new NetPacketTcpAsynService(netStream);
                tcpRemotePacketServiceClient.OnReceivedPacket -= tcpPacketServiceClient_OnReceivedPacket;
                tcpRemotePacketServiceClient.connectErrorEvent -= tcpRemotePacketServiceClient_connectErrorEvent;

                tcpRemotePacketServiceClient.OnReceivedPacket += new TcpAsynHandler1(tcpPacketServiceClient_OnReceivedPacket);
                // Connection errors are not handled where the event is raised; they are queued
                // through ThreadEventQueueUtils.
                tcpRemotePacketServiceClient.connectErrorEvent += delegate { ThreadEventQueueUtils.instance.addAction(tcpRemotePacketServiceClient_connectErrorEvent); };
                tcpRemotePacketServiceClient.ReceivePacket();
                GlobalController.instance.timeOutManager.startTimer();
                return true;
            }
            catch
            {
                // Any exception from connecting, wiring the service or starting the timer lands
                // here. The socket is closed and cleared so a later connect can try again.
                clientSocket.Close();
                clientSocket = null;
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Closes the stream before the socket and nulls both. This lets connect rebuild them and makes
    /// tcpRemotePacketServiceClient_connectErrorEvent ignore later errors.
    /// </summary>
    public void stop()
    {
        if (null != netStream)
        {
            netStream.Close();
            netStream.Dispose();
            netStream = null;
        }
        if (null != clientSocket)
        {
            clientSocket.Close();
            clientSocket = null;
        }
    }

    /// <summary>
    /// Uses the same dispatch as the UDP handler: COMPLEX packets reach the handler registered for
    /// their MSGType, queued and not called directly.
    /// </summary>
    void tcpPacketServiceClient_OnReceivedPacket(NetPacket packet, NetPacketTcpAsynService netPacketTcpAsynService)
    {
        switch (packet.PacketHead.PType)
        {
            case PacketType.STRING:
                {
                    Debug.Log(packet.Data.ToString());
                    break;
                }
            case PacketType.BINARY:
                break;
            case PacketType.COMPLEX:
                {
                    MsgHandler msgProc = getMsgHandler(packet.PacketHead.MType);
                    if (null != msgProc)
                    {
                        ThreadEventQueueUtils.instance.addAction(delegate { msgProc(packet.Data); });
                    }
                    break;
                }
        }
    }

    #endregion

    #region MsgHandler Api
    // 动态注册消息
    public void registMsg(MSGType msgType, MsgHandler msgProc)
    {
        // The indexer overwrites any handler already registered for msgType instead of throwing as
        // Add would.
        dic_msgs[msgType] = msgProc;
    }
    // 动态注册不可描述的消息
    public void registUnDesMsg(MSGType msgType, MsgHandler msgProc)
    {
        dic_unregmsgs[msgType] = msgProc;
    }

    public void unRegistMsg(MSGType msgType)
    {
        if (dic_msgs.ContainsKey(msgType))
        {
            dic_msgs.Remove(msgType);
        }
    }
    public void clearMsg()
    {
        dic_msgs.Clear();
    }
    /// <summary>
    /// dic_msgs is checked first, so if both tables hold msgType, the registMsg handler wins over
    /// the registUnDesMsg one. A null result makes both packet handlers drop the packet.
    /// </summary>
    public MsgHandler getMsgHandler(MSGType msgType)
    {
        if (dic_msgs.ContainsKey(msgType))
        {
            return dic_msgs[msgType];
        }
        if (dic_unregmsgs.ContainsKey(msgType))
        {
            return dic_unregmsgs[msgType];
        }
        return null;
    }

    /// <summary>
    /// Throws if beginConnect has not succeeded, because the TCP service is created only in
    /// connect. sendTime records the game time of the send.
    /// </summary>
    public void SendObject(object obj, MSGType msgType)
    {
        tcpRemotePacketServiceClient.SendObject(obj, msgType);
        GlobalController.sendTime = Time.time;
    }
    public void SendText(string text)
    {
        tcpRemotePacketServiceClient.SendText(text);
    }

    public void SendUdpObject(object obj, MSGType msgType)
    {
        udpRemoteService.SendObject(obj, msgType);
        GlobalController.sendTime = Time.time;
    }

    public void SendUdpObject(string remoteIp, int udpRemotePort, object obj, MSGType msgType)
    {
        // Each call replaces udpGetNumRemoteService with a service aimed at this endpoint, and all
        // of them share UdpGetNumRemoteClient.
        IPEndPoint udpRemoteEP = new IPEndPoint(IPAddress.Parse(remoteIp), udpRemotePort);
        // the client's first service receives the answers of all; it starts once its send has bound the client
        bool receiving = null != udpGetNumRemoteService;
        udpGetNumRemoteService = new NetPacketUdpAsynService(UdpGetNumRemoteClient, udpRemoteEP);
        udpGetNumRemoteService.SendObject(obj, msgType);
        if (!receiving)
        {
            udpGetNumRemoteService.OnReceivedPacket += localRemoteService_OnReceivedPacket;
            udpGetNumRemoteService.ReceivePacket();
        }
    }

    #endregion

    #region GameState

    private void OnApplicationQuit()
    {
        stop();
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        // Acts only on resume (pauseStatus false) and only with an open stream, so a connection
        // check goes out after the app comes back.
        if (pauseStatus)
        {
            return;
        }
        if (null != netStream)
        {
            MSGSend.sendMSGVerifyConnect();
        }
    }

    #endregion

    void tcpRemotePacketServiceClient_connectErrorEvent()
    {
        // The netStream check makes this run once per connection: stop clears it, so any further
        // queued errors do nothing. Both dialog callbacks return to the welcome scene and reset
        // GlobalController.
        if (null != netStream)
        {
            stop();
            GlobalController.instance.msgBoxUtils.show(delegate {
                SceneManager.LoadLevel(Flag.WelcomeSceneName);
                GlobalController.instance.reset();
            }, delegate
            {
                SceneManager.LoadLevel(Flag.WelcomeSceneName);
                GlobalController.instance.reset();
            }, Flag.connectClose);
        }
    }
}
