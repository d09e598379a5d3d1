/*
 * Blocking counterpart of the asynchronous UDP packet service, reading and writing the same
 * header-plus-body frames over a raw Socket. The caller polls ReceivePacket, which returns at most
 * one packet per call and leaves further bytes in the shared buffer for the next call, while
 * SendPacket blocks in SendTo.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.IO;

namespace TcpLabCommon
{
    public class NetPacketUdpService : NetPacketService
    {
        public NetPacketUdpService(Socket udpSocket, EndPoint udpRemoteEndPoint)
            : base(udpSocket, udpRemoteEndPoint)
        {
        }
        public override NetPacket ReceivePacket()
        {
            if (IsFullNetPacket())
                return PickNetPacket();
            // Blocks until a datagram arrives and writes it into the free tail of _netDataBuffer;
            // the buffer is never grown here, so only the remaining space is usable, and
            // _udpRemoteEndPoint is set to the sender.
            int length = _udpSocket.ReceiveFrom(_netDataBuffer, _netDataOffset, _netDataBuffer.Length - _netDataOffset, SocketFlags.None, ref _udpRemoteEndPoint);
            _netDataOffset += length;
            if (IsFullNetPacket())
                return PickNetPacket();
            // A partial packet stays buffered and null is returned; the next call reads more data
            // onto it.
            return null;
        }

        protected override void SendPacket(NetPacket packet)
        {
            if (packet == null || packet.Data == null || packet.PacketHead == null)
                return;
            MemoryStream buffer = new MemoryStream();
            //校正发送数据的长度
            if (packet.PacketHead.Len == 0)
            {
                switch (packet.PacketHead.PType)
                {
                    case PacketType.STRING:
                        // Strings use UTF-8 both for Len and for the body, so the two byte counts
                        // agree.
                        packet.PacketHead.Len = Encoding.UTF8.GetBytes(Convert.ToString(packet.Data)).Length;
                        break;
                    case PacketType.BINARY:
                        packet.PacketHead.Len = ((byte[])(packet.Data)).Length;
                        break;
                    case PacketType.COMPLEX:
                        packet.PacketHead.Len = this.GetCanSerializableObjectSize(packet.Data);
                        break;
                }
            }
            //组合数据报文
            buffer.Write(BitConverter.GetBytes(packet.PacketHead.Version), 0, Marshal.SizeOf(packet.PacketHead.Version));
            buffer.Write(BitConverter.GetBytes((int)packet.PacketHead.PType), 0, 4);
            buffer.Write(BitConverter.GetBytes((int)packet.PacketHead.MType), 0, 4);
            buffer.Write(BitConverter.GetBytes(packet.PacketHead.Len), 0, Marshal.SizeOf(packet.PacketHead.Len));
            byte[] bufferTemp = null;
            switch (packet.PacketHead.PType)
            {
                case PacketType.STRING:
                    bufferTemp = Encoding.UTF8.GetBytes(packet.Data.ToString());
                    break;
                case PacketType.BINARY:
                    bufferTemp = ((byte[])(packet.Data));
                    break;
                case PacketType.COMPLEX:
                    MemoryStream ms = new MemoryStream();
                    ProtoBuf.Serializer.Serialize<object>(ms, packet.Data);
                    // ToArray copies exactly the serialized bytes, whatever the stream's position.
                    bufferTemp = ms.ToArray();
                    break;
            }
            if (bufferTemp != null)
                buffer.Write(bufferTemp, 0, bufferTemp.Length);
            buffer.Seek(0, SeekOrigin.Begin);
            //向指定IP发送网络数据
            _udpSocket.SendTo(buffer.GetBuffer(), (int)buffer.Length, SocketFlags.None, _udpRemoteEndPoint);
            buffer.Close();
        }
    }
}
