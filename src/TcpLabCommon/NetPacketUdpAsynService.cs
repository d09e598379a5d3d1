/*
 * Frames packets over UDP with an asynchronous UdpClient, keeping a self-sustaining receive loop.
 * ReceivePacket arms BeginReceive, and ReceiveCallback appends each datagram to the shared
 * _netDataBuffer and _netDataOffset, then calls ReceivePacket again. That call drains every
 * complete packet through OnReceivedPacket before re-arming. SendPacket builds a header-plus-body
 * frame and sends it to _udpRemoteIPEndPoint, with events raised before and after.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.IO;

namespace TcpLabCommon
{
    public class NetPacketUdpAsynService : NetPacketService
    {
        //事件
        private UdpAsynHandler1 _beforeSendPacketHandler;
        /// <summary>
        /// Add and remove lock on this instance so subscribers can change from several threads; the
        /// handler fields are read without the lock when raised.
        /// </summary>
        public event UdpAsynHandler1 OnBeforeSendPacket
        {
            add
            {
                lock (this)
                {
                    this._beforeSendPacketHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this._beforeSendPacketHandler -= value;
                }
            }
        }

        private UdpAsynHandler2 _afterSendPacketHandler;
        public event UdpAsynHandler2 OnAfterSendPacket
        {
            add
            {
                lock (this)
                {
                    this._afterSendPacketHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this._afterSendPacketHandler -= value;
                }
            }
        }

        private UdpAsynHandler1 _receivedPacketHandler;
        public event UdpAsynHandler1 OnReceivedPacket
        {
            add
            {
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
        public NetPacketUdpAsynService(UdpClient _client, IPEndPoint _ipEndPoint)
            : base(_client, _ipEndPoint)
        {
        }

        //接收数据包
        public override NetPacket ReceivePacket()
        {
            NetPacket packet = null;
            if (this.IsFullNetPacket())
            {
                packet = this.PickNetPacket();
                //触发收到数据包完成事件
                if (this._receivedPacketHandler != null)
                    this._receivedPacketHandler(packet, this);
                // The recursive call drains further complete packets, each raised through
                // OnReceivedPacket, and once none remain issues the BeginReceive that keeps the
                // loop going; its return value is discarded, so consumers must rely on the event.
                this.ReceivePacket();   //检测网络数据包余下字节是否还能拼装成1个以上的包。
                return packet;
            }
            // Reached when buffered bytes do not yet form a packet; null is returned at once and
            // ReceiveCallback resumes when a datagram arrives. The state argument is always null
            // here.
            this._udpClient.BeginReceive(new AsyncCallback(this.ReceiveCallback), packet);
            return null;
        }

        //异步接收调用的回调方法
        public void ReceiveCallback(IAsyncResult iar)
        {
            try
            {
                if (iar.IsCompleted)
                {
                    //易错：接收BeginReceive接收的端口中的数据。
                    byte[] buffer = this._udpClient.EndReceive(iar, ref this._udpRemoteIPEndPoint);
                    int length = buffer.Length;
                    //转移数据至_netDataBuffer里面
                    int requiredSize = length + this._netDataOffset;
                    if (requiredSize > this._netDataBuffer.Length)
                    {
                        // Growth is at least 2048 bytes: with a 1024-byte buffer, offset 1000 and
                        // a 600-byte datagram, 1600 bytes are needed and the buffer becomes
                        // max(1600, 3072) = 3072 bytes.
                        Array.Resize<byte>(ref _netDataBuffer, Math.Max(requiredSize, _netDataBuffer.Length + 2048));
                    }
                    Array.Copy(buffer, 0, _netDataBuffer, this._netDataOffset, length);
                    this._netDataOffset += length;
                    //检测是否可以组包。
                    this.ReceivePacket();
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                //丢弃无法组包的数据, 继续接收 (连接已关闭时除外)
                if (!(ex is ObjectDisposedException))
                {
                    this._netDataOffset = 0;
                    this.ReceivePacket();
                }
            }
        }
        //发送数据包
        protected override void SendPacket(NetPacket packet)
        {
            if (packet == null || packet.Data == null || packet.PacketHead == null)
                return;
            //触发发送网络数据前的事件
            if (this._beforeSendPacketHandler != null)
                this._beforeSendPacketHandler(packet, this);
            MemoryStream buffer = new MemoryStream();
            //校正发送数据的长度
            if (packet.PacketHead.Len == 0)
            {
                switch (packet.PacketHead.PType)
                {
                    case PacketType.STRING:
                        packet.PacketHead.Len = Encoding.Default.GetBytes(Convert.ToString(packet.Data)).Length;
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
            buffer.Write(BitConverter.GetBytes((int)packet.PacketHead.MType), 0, 4);   //消息类型
            buffer.Write(BitConverter.GetBytes(packet.PacketHead.Len), 0, Marshal.SizeOf(packet.PacketHead.Len));
            byte[] bufferTemp = null;
            switch (packet.PacketHead.PType)
            {
                case PacketType.STRING:
                    // Strings are encoded with Encoding.Default, so the receiving side must decode
                    // with the same encoding for the byte count in Len to match.
                    bufferTemp = Encoding.Default.GetBytes(Convert.ToString(packet.Data));
                    break;
                case PacketType.BINARY:
                    bufferTemp = ((byte[])(packet.Data));
                    break;
                case PacketType.COMPLEX:
                    MemoryStream ms = new MemoryStream();
                    ProtoBuf.Serializer.Serialize<object>(ms, packet.Data);
                    ms.Position = 0;
                    bufferTemp = new byte[ms.Length];
                    ms.Read(bufferTemp,0,(int)ms.Length);
                    break;
            }
            if (bufferTemp != null)
                buffer.Write(bufferTemp, 0, bufferTemp.Length);
            buffer.Seek(0, SeekOrigin.Begin);
            //向指定IP发送网络数据
            try
            {
                // GetBuffer can return an array longer than the written data, so the length is
                // passed explicitly; the packet rides along as state for SendCallback.
                this._udpClient.BeginSend(buffer.GetBuffer(), (int)buffer.Length, this._udpRemoteIPEndPoint, new AsyncCallback(this.SendCallback), packet);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        //发送网络数据的过程调用的回调方法。
        private void SendCallback(IAsyncResult iar)
        {
            // Only the packet header reaches OnAfterSendPacket.
            NetPacket state = iar.AsyncState as NetPacket;
            if (this._afterSendPacketHandler != null)
                this._afterSendPacketHandler(state.PacketHead);
        }
    }
}
