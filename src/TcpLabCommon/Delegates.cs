/*
 * Callback types for the packet services: a parsed packet together with its service, a header
 * alone, or a connection error.
 */
namespace TcpLabCommon
{
    public delegate void TcpAsynHandler1(NetPacket packet, NetPacketTcpAsynService service);

    public delegate void TcpConnectError();

    public delegate void UdpAsynHandler1(NetPacket packet, NetPacketUdpAsynService service);

    public delegate void UdpAsynHandler2(NetPacketHead head);
}
