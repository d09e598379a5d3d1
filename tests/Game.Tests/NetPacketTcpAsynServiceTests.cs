/*
 * Drives a NetPacketTcpAsynService over a real loopback TCP pair. The constructor connects a
 * client to a listener, wraps the client's stream in the service under test and starts its receive
 * loop, while the accepted peer socket plays the far end. Each test writes to the peer, either
 * through a second service or as hand-built frames, then polls the packet list that the receive
 * handler fills. That list is shared between the service's callback and the test thread, so every
 * access takes its lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using TcpLabCommon;
using Xunit;

public class NetPacketTcpAsynServiceTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port, which the constructor reads back from
    /// LocalEndpoint after Start.
    /// </summary>
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly TcpClient client = new TcpClient();
    private readonly Socket peer;
    private readonly List<NetPacket> received = new List<NetPacket>();
    private readonly ManualResetEventSlim closed = new ManualResetEventSlim();
    private readonly NetPacketTcpAsynService service;

    public NetPacketTcpAsynServiceTests()
    {
        listener.Start();
        client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        // Connect must come first: AcceptSocket blocks until a connection is queued, and the
        // loopback connect has queued one by now.
        peer = listener.AcceptSocket();
        service = new NetPacketTcpAsynService(client.GetStream());
        service.OnReceivedPacket += (packet, s) => { lock (received) received.Add(packet); };
        service.connectErrorEvent += () => closed.Set();
        // Receiving starts only after both handlers are attached, so no packet or close event can
        // arrive unobserved.
        service.ReceivePacket();
    }

    public void Dispose()
    {
        client.Close();
        peer.Close();
        listener.Stop();
    }

    /// <summary>
    /// Builds one frame by hand: four 4-byte integers in BitConverter's machine order (1, COMPLEX,
    /// the message type, the body length), then the protobuf body. A 3-byte body gives a 16 + 3 =
    /// 19-byte frame.
    /// </summary>
    private static byte[] packetBytes(MSGType type, object body)
    {
        MemoryStream data = new MemoryStream();
        Serializer.Serialize(data, body);
        MemoryStream ms = new MemoryStream();
        foreach (int v in new[] { 1, (int)PacketType.COMPLEX, (int)type, (int)data.Length })
            ms.Write(BitConverter.GetBytes(v), 0, 4);
        data.WriteTo(ms);
        return ms.ToArray();
    }

    /// <summary>
    /// Polls for up to 5 s until count packets are in. The extra 100 ms lets any surplus packet
    /// land, so Assert.Single and count checks also catch too many packets. The copy lets callers
    /// read it without holding the lock.
    /// </summary>
    private List<NetPacket> waitFor(int count)
    {
        SpinWait.SpinUntil(() => { lock (received) return received.Count >= count; }, 5000);
        Thread.Sleep(100);
        lock (received) return new List<NetPacket>(received);
    }

    [Fact]
    public void sentObjectArrivesWholeWithItsHead()
    {
        NetPacketTcpAsynService other = new NetPacketTcpAsynService(new NetworkStream(peer));
        other.SendObject(new MSGReqLogin { userName = "alice", password = "pw123" }, MSGType.MSGReqLogin);

        NetPacket packet = Assert.Single(waitFor(1));
        Assert.Equal(MSGType.MSGReqLogin, packet.PacketHead.MType);
        Assert.Equal(PacketType.COMPLEX, packet.PacketHead.PType);
        MSGReqLogin msg = Serializer.Deserialize<MSGReqLogin>((MemoryStream)packet.Data);
        Assert.Equal("alice", msg.userName);
        Assert.Equal("pw123", msg.password);
    }

    [Fact]
    public void packetsAreSplitAndJoinedAtTheirBounds()
    {
        // Two frames sent in one write must come out as two packets. Afterwards, a frame sent in
        // two pieces must yield nothing until its last byte arrives.
        byte[] a = packetBytes(MSGType.MSGReqLogin, new MSGReqLogin { userName = "a" });
        byte[] b = packetBytes(MSGType.MSGReqLogin, new MSGReqLogin { userName = "b" });
        byte[] both = new byte[a.Length + b.Length];
        a.CopyTo(both, 0);
        b.CopyTo(both, a.Length);
        peer.Send(both);
        Assert.Equal(2, waitFor(2).Count);

        byte[] c = packetBytes(MSGType.MSGReqLogin, new MSGReqLogin { userName = "split" });
        // The 10-byte first piece ends inside the 16-byte head, so not even the body length is
        // known yet.
        peer.Send(c, 0, 10, SocketFlags.None);
        // Gives the service time to emit a packet from the partial head wrongly before the count
        // is checked again.
        Thread.Sleep(200);
        Assert.Equal(2, waitFor(2).Count);
        peer.Send(c, 10, c.Length - 10, SocketFlags.None);
        List<NetPacket> all = waitFor(3);
        Assert.Equal(3, all.Count);
        Assert.Equal("split", Serializer.Deserialize<MSGReqLogin>((MemoryStream)all[2].Data).userName);
    }

    [Fact]
    public void peerClosingRaisesConnectError()
    {
        // Shutdown sends the end of stream before Close, so the service's read ends and raises
        // connectErrorEvent, which sets closed.
        peer.Shutdown(SocketShutdown.Both);
        peer.Close();
        Assert.True(closed.Wait(5000));
    }
}
