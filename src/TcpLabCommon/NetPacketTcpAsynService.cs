/*
 * Reads and writes length-framed packets over a NetworkStream. ReceivePacket starts one
 * asynchronous read. The callback appends the bytes to the shared buffer, passes every complete
 * packet to OnReceivedPacket and then starts the next read, so one call keeps receiving until the
 * stream fails. A read error or a zero-byte read raises connectErrorEvent and ends the loop.
 * Handlers run on the thread that completes the read. SendPacket serializes the body according to
 * PType and writes the header and body under a lock.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace TcpLabCommon
{
    public class NetPacketTcpAsynService : NetPacketService
    {
        //事件
        private TcpAsynHandler1 _receivedPacketHandler;
        public event TcpAsynHandler1 OnReceivedPacket
        {
            add
            {
                // Subscribing locks on the instance, the same lock SendPacket takes, so adding or
                // removing a handler waits for any write in progress.
                lock (this)
                {
                    this._receivedPacketHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this._receivedPacketHandler -= value;
                }
            }
        }

        public event TcpConnectError connectErrorEvent;

        public NetPacketTcpAsynService(NetworkStream netStream)
            : base(netStream)
        {
        }

        //开始异步接收, 每收到一个完整的包触发 OnReceivedPacket
        public override NetPacket ReceivePacket()
        {
            try
            {
                // The method always returns null, because packets arrive only through
                // OnReceivedPacket. If BeginRead throws immediately, for example on a closed
                // stream, the failure is reported as a connection error instead of being thrown to
                // the caller.
                _netStream.BeginRead(_tempBuffer, 0, BUFFER_SIZE, new AsyncCallback(this.ReceiveCallback), null);
            }
            catch (Exception)
            {
                this.onConnectError();
            }
            return null;
        }

        //异步接收调用的回调方法
        private void ReceiveCallback(IAsyncResult iar)
        {
            int length = 0;
            try
            {
                length = _netStream.EndRead(iar);
            }
            catch (Exception)
            {
                // A failed EndRead is treated like a zero-byte read, so both end the read loop
                // through the same error path.
                length = 0;
            }
            if (length <= 0)
            {
                this.onConnectError();
                return;
            }
            //转移数据至_netDataBuffer里面
            if (length + _netDataOffset > _netDataBuffer.Length)
            {
                // The buffer grows to at least the needed size and by at least 2048 bytes. A
                // 4096-byte buffer holding 4000 bytes that receives 500 more becomes 6144 bytes,
                // because Max(4500, 6144) is 6144.
                Array.Resize<byte>(ref _netDataBuffer, Math.Max(length + _netDataOffset, _netDataBuffer.Length + 2048));
            }
            Array.Copy(_tempBuffer, 0, _netDataBuffer, _netDataOffset, length);
            _netDataOffset += length;
            //组包, 一次读到的数据可能含多个包
            while (this.IsFullNetPacket())
            {
                NetPacket packet = this.PickNetPacket();
                // If a handler throws, the exception leaves this callback before ReceivePacket
                // below runs, so no further read is started.
                if (this._receivedPacketHandler != null)
                    this._receivedPacketHandler(packet, this);
            }
            // The next read starts only after parsing finishes, so one callback at a time uses the
            // buffer and the offset.
            this.ReceivePacket();
        }

        private void onConnectError()
        {
            if (this.connectErrorEvent != null)
                this.connectErrorEvent();
        }

        //发送数据包: 包头(版本号 + PacketType + MSGType + 数据长度) + Data
        protected override void SendPacket(NetPacket packet)
        {
            // A null packet, head or data is dropped without any error, and nothing is written.
            if (packet == null || packet.Data == null || packet.PacketHead == null)
                return;
            byte[] data = null;
            // A PType other than these three leaves data null, and data.Length below then throws.
            switch (packet.PacketHead.PType)
            {
                case PacketType.STRING:
                    // Encoding.Default is the platform's default code page, so the receiver must
                    // decode the text with the same encoding.
                    data = Encoding.Default.GetBytes(Convert.ToString(packet.Data));
                    break;
                case PacketType.BINARY:
                    data = (byte[])packet.Data;
                    break;
                case PacketType.COMPLEX:
                    MemoryStream ms = new MemoryStream();
                    // The body holds only the protobuf fields by number, with no type name.
                    ProtoBuf.Serializer.Serialize<object>(ms, packet.Data);
                    data = ms.ToArray();
                    break;
            }
            packet.PacketHead.Len = data.Length;
            MemoryStream buffer = new MemoryStream();
            // Header order: Version at its own size, then PType and MType as 4-byte ints, then
            // Len. BitConverter writes every value in the machine's byte order. If Version and Len
            // are ints, the header is 16 bytes.
            buffer.Write(BitConverter.GetBytes(packet.PacketHead.Version), 0, Marshal.SizeOf(packet.PacketHead.Version));
            buffer.Write(BitConverter.GetBytes((int)packet.PacketHead.PType), 0, 4);
            buffer.Write(BitConverter.GetBytes((int)packet.PacketHead.MType), 0, 4);
            buffer.Write(BitConverter.GetBytes(packet.PacketHead.Len), 0, Marshal.SizeOf(packet.PacketHead.Len));
            buffer.Write(data, 0, data.Length);
            lock (this)
            {
                // Header and body go out in one write under the lock, so two threads sending at
                // once cannot mix the bytes of their packets. GetBuffer may be longer than the
                // data, so the write is limited to Length.
                _netStream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
            }
        }
    }
}
