/*
 * Defines the wire format and the packet-level send and receive logic shared by the TCP and UDP
 * services. Every packet is a 16-byte header of four machine-order Int32 values (version,
 * PacketType, MSGType, payload length) followed by the payload. Depending on PacketType, the
 * payload is text, raw bytes or a protobuf-serialized object. The send helpers build a NetPacket
 * and hand it to the subclass's SendPacket. On the receive side, bytes accumulate in
 * _netDataBuffer until IsFullNetPacket sees a whole packet, and PickNetPacket cuts it out and
 * shifts the rest down. NetPacketTcpService is the blocking TCP implementation of that loop and of
 * SendPacket.
 */
using System;
using System.Text;
using ProtoBuf;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;

namespace TcpLabCommon
{
    /// <summary>
    /// 网络传输中 消息封包中的 包头
    /// </summary>
    public class NetPacketHead
    {
        /// <summary>
        /// Four Int32 fields of 4 bytes each: Version at offset 0, PType at 4, MType at 8 and Len
        /// at 12.
        /// </summary>
        public const int HEAD_SIZE = 16;
        private int _version = 1;
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private PacketType _pType;
        /// <summary>
        /// 数据报类型 文本、二进制
        /// </summary>
        public PacketType PType
        {
            get { return _pType; }
            set { _pType = value; }
        }

        private MSGType _mType;
        /// <summary>
        /// 消息类型
        /// </summary>
        public MSGType MType
        {
            set { _mType = value; }
            get { return _mType; }
        }

        /// <summary>
        /// Payload length in bytes, not counting the 16 header bytes.
        /// </summary>
        private int _len;
        /// <summary>
        /// 包的长度
        /// </summary>
        public int Len
        {
            set { _len = value; }
            get { return _len; }
        }
    }

    // 网络包
    // [p][packet]
    public class NetPacket
    {
        // 记录 packet head
        private NetPacketHead _packetHead;
        public NetPacketHead PacketHead
        {
            set { _packetHead = value; }
            get { return _packetHead; }
        }

        /// <summary>
        /// Holds a string, a byte[] or an object when sending. On receive, PickNetPacket stores a
        /// string, a byte[] or a MemoryStream according to PacketType.
        /// </summary>
        private object _data;
        public object Data
        {
            set { _data = value; }
            get { return _data; }
        }
    }

    // 网络文件
    public class NetFile
    {
        private string _fileName = String.Empty;
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        private byte[] _content;
        public byte[] Content
        {
            // Never returns null: an unset content becomes an empty array on first read, and that
            // same array is kept.
            get 
            {
                if (_content == null)
                    _content = new byte[0];
                return _content; 
            }
            set { _content = value; }
        }
    }

    /// <summary>
    /// Base for the packet services. The constructors choose TCP (a NetworkStream) or UDP (a client
    /// or socket plus a remote endpoint), and subclasses supply ReceivePacket and SendPacket.
    /// </summary>
    public abstract class NetPacketService
    {
        protected const int UDP_BUFFER_SIZE = 512;

        /// <summary>
        /// Caps the size of each TCP read into _tempBuffer; _netDataBuffer is sized and grown
        /// separately.
        /// </summary>
        public const int BUFFER_SIZE = 1024;
        private ProtocolType _protocolType = ProtocolType.Tcp;
        protected NetworkStream _netStream;
        public TcpClient _client;

        protected UdpClient _udpClient;
        protected Socket _udpSocket;
        protected Socket _tcpSocket;

        /// <summary>
        /// Udp 远程 Ep
        /// 与 _udpRemoteIPEndPoint 互斥
        /// </summary>
        protected EndPoint _udpRemoteEndPoint;
        /// <summary>
        /// Udp 远程 IPEp
        /// 与 _udpRemoteEndPoint 互斥
        /// </summary>
        protected IPEndPoint _udpRemoteIPEndPoint;

        /// <summary>
        /// Accumulates received bytes. _netDataOffset counts how many bytes at its start are valid
        /// and not yet taken as packets, and _tempBuffer holds the bytes of one read before they
        /// are appended.
        /// </summary>
        protected byte[] _netDataBuffer = new byte[65536];      //这个值得说明一下，当大量数据传输时为防止丢包，该值应比较大
        protected int _netDataOffset = 0;
        protected byte[] _tempBuffer = new byte[BUFFER_SIZE];

        /// <summary>
        /// 根据NetworkStream对象来初始化TCPService
        /// </summary>
        /// <param name="netStream"></param>
        public NetPacketService(NetworkStream netStream)
        {
            _netStream = netStream;
            _protocolType = ProtocolType.Tcp;
        }
        /// <summary>
        /// 直接使用Socket对象
        /// </summary>
        /// <param name="tcpSocket"></param>
        public NetPacketService(Socket tcpSocket)
        {
            _tcpSocket = tcpSocket;
            // The stream wraps the given socket, so the TCP path reads and writes through
            // _netStream whichever constructor is used.
            _netStream = new System.Net.Sockets.NetworkStream(_tcpSocket);
            _protocolType = ProtocolType.Tcp;
        }
        /// <summary>
        /// 根据TCPClinet 来初始化TCPService 
        /// </summary>
        /// <param name="_client"></param>
        public NetPacketService(TcpClient _client)
        {
            this._client = _client;
            _netStream = _client.GetStream();
            _protocolType = ProtocolType.Tcp;
        }
        /// <summary>
        /// 使用UdpClient实现UDP
        /// </summary>
        /// <param name="_udpClient"></param>
        /// <param name="udpRemoteEndPoint"></param>
        public NetPacketService(UdpClient _udpClient, EndPoint udpRemoteEndPoint)
        {
            this._udpClient = _udpClient;
            _udpRemoteEndPoint = udpRemoteEndPoint;
            _protocolType = ProtocolType.Udp;
        }
        /// <summary>
        /// 使用UdpClient实现UDP
        /// </summary>
        /// <param name="_udpClient"></param>
        /// <param name="udpRemoteIPEndPoint"></param>
        public NetPacketService(UdpClient _udpClient, IPEndPoint udpRemoteIPEndPoint)
        {
            this._udpClient = _udpClient;
            _udpRemoteIPEndPoint = udpRemoteIPEndPoint;
            _protocolType = ProtocolType.Udp;
        }
        /// <summary>
        /// 实现UDP
        /// </summary>
        /// <param name="udpRemoteIPEndPoint"></param>
        public NetPacketService(IPEndPoint udpRemoteIPEndPoint)
        {
            _udpRemoteIPEndPoint = udpRemoteIPEndPoint;
            _protocolType = ProtocolType.Udp;
        }
        /// <summary>
        /// 直接使用Socket对象
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="udpRemoteEndPoint"></param>
        public NetPacketService(Socket udpSocket, EndPoint udpRemoteEndPoint)
        {
            _udpSocket = udpSocket;
            _udpRemoteEndPoint = udpRemoteEndPoint;
            _protocolType = ProtocolType.Udp;
        }

        public abstract NetPacket ReceivePacket();

        public ProtocolType ProtocolType
        {
            set { _protocolType = value; }
        }

        public EndPoint UdpRemoteEndPoint
        {
            get { return _udpRemoteEndPoint; }
            set { _udpRemoteEndPoint = value; }
        }

        public IPEndPoint UdpRemoteIPEndPoint
        {
            get { return _udpRemoteIPEndPoint; }
            set { _udpRemoteIPEndPoint = value; }
        }

        /// <summary>
        /// Reads this layout: a 4-byte name length, the name bytes, then the file content to the
        /// end. For a 20-byte buffer whose first Int32 is 6, the name is bytes 4 to 9 and the
        /// content is the last 10 bytes. Returns null for a null, empty or shorter-than-4 buffer,
        /// or for a name length that is negative or runs past the buffer.
        /// </summary>
        public NetFile ParseFile(byte[] netFilebuffer)
        {
            if (netFilebuffer == null || netFilebuffer.Length == 0)
                return null;

            if (netFilebuffer.Length < 4)
                return null;

            NetFile netFile = new NetFile();
            //读取文件名
            int nameLength = BitConverter.ToInt32(netFilebuffer, 0);
            if (nameLength < 0 || nameLength > netFilebuffer.Length - 4)
                return null;
            netFile.FileName = Encoding.Default.GetString(netFilebuffer, 4, nameLength);

            //读取文件内容
            netFile.Content = new byte[netFilebuffer.Length - 4 - nameLength];
            Array.Copy(netFilebuffer, 4 + nameLength, netFile.Content, 0, netFile.Content.Length);
            return netFile;
        }

        /// <summary>
        /// Text packets carry MSGType.MSGStart and no length; SendPacket computes Len from the
        /// encoded text.
        /// </summary>
        public void SendText(string content)
        {
            NetPacket packet = new NetPacket()
            {
                Data = content,
                PacketHead = new NetPacketHead()
                {
                    Version = 1,
                    PType = PacketType.STRING,
                    MType = MSGType.MSGStart
                }
            };
            this.SendPacket(packet);
        }


        /// <summary>
        /// Does nothing for a missing file. Builds the layout ParseFile reads, with the file name
        /// (without directory) encoded by Encoding.Default, so both ends must share that default
        /// encoding for names to decode alike.
        /// </summary>
        public void SendFile(string filePath)
        {
            if (!File.Exists(filePath))
                return;
            FileStream fileStream = null;
            try
            {
                byte[] pathData = Encoding.Default.GetBytes(new FileInfo(filePath).Name);
                fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                byte[] fileData = new byte[4 + pathData.Length + fileStream.Length];

                //首部 记录文件名,占用4位 用来记录文件名.length
                Array.Copy(BitConverter.GetBytes(pathData.Length), 0, fileData, 0, 4);
                //记录文件名(文件后缀名)
                Array.Copy(pathData, 0, fileData, 4, pathData.Length);
                //记录文件内容
                fileStream.Read(fileData, 4 + pathData.Length, (int)fileStream.Length);

                this.SendPacket(new NetPacket()
                {
                    Data = fileData,
                    PacketHead = new NetPacketHead()
                    {
                        Version = 1,
                        PType = PacketType.BINARY,
                        Len = fileData.Length
                    }
                });

            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        /// <summary>
        /// Sends nothing for a null object. Len is filled by serializing the object once here,
        /// because the TCP SendPacket leaves Len unchanged for COMPLEX packets and serializes the
        /// object again for the payload.
        /// </summary>
        public void SendObject(Object graph, TcpLabCommon.MSGType msgType)
        {
            if (graph == null)
                return;

            this.SendPacket(new NetPacket()
            {
                Data = graph,
                PacketHead = new NetPacketHead()
                {
                    Version = 1,
                    PType = PacketType.COMPLEX,
                    MType = msgType,
                    Len = this.GetCanSerializableObjectSize(graph)
                }
            });
        }

        public void SendObject(object graph, TcpLabCommon.MSGType msgType, IPEndPoint ipEndPoint)
        {
            if (graph == null)
                return;

            this.SendPacket(new NetPacket()
            {
                Data = graph,
                PacketHead = new NetPacketHead()
                {
                    Version = 1,
                    PType = PacketType.COMPLEX,
                    MType = msgType,
                    Len = this.GetCanSerializableObjectSize(graph)
                }
            });
        }

        /// <summary>
        /// True once at least the 16 header bytes are buffered, which is the minimum before the
        /// length field at offset 12 can be read.
        /// </summary>
        protected bool IsFullNetPacketHead()
        {
            return _netDataOffset >= NetPacketHead.HEAD_SIZE;
        }

        /// <summary>
        /// Whole packet size, header plus payload. Throws while fewer than 16 bytes are buffered
        /// because the length is not known yet.
        /// </summary>
        protected int FullNetPacketSize
        {
            get
            {
                if (!IsFullNetPacketHead())
                    throw new Exception("由于没有缓冲区数据不足一个包头大小因此不能获得完整网络封包大小");

                return NetPacketHead.HEAD_SIZE + ReadPacketLength();
            }
        }

        /// <summary>
        /// Example: with 20 bytes buffered and a length field of 10, a packet needs 26 bytes, so
        /// this returns false and the receiver reads more.
        /// </summary>
        protected bool IsFullNetPacket()
        {
            if (!IsFullNetPacketHead())
                return false;
            return _netDataOffset >= NetPacketHead.HEAD_SIZE + ReadPacketLength();
        }

        /// <summary>
        /// Rejects negative lengths and any above int.MaxValue minus 16, so adding HEAD_SIZE to the
        /// result cannot overflow. A bad length throws InvalidDataException instead of yielding a
        /// huge or negative size.
        /// </summary>
        private int ReadPacketLength()
        {
            int len = BitConverter.ToInt32(_netDataBuffer, 12);
            if (len < 0 || len > int.MaxValue - NetPacketHead.HEAD_SIZE)
                throw new InvalidDataException("网络封包长度无效");
            return len;
        }

        /// <summary>
        /// Serializes into a throwaway MemoryStream only to measure the protobuf size in bytes.
        /// </summary>
        protected int GetCanSerializableObjectSize(Object graph)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serializer.Serialize(memoryStream, graph);
                return (int)memoryStream.Length;
            }
        }

        /// <summary>
        /// Reads the header from the start of the buffer without removing anything. Callers must
        /// first confirm that at least 16 bytes are present.
        /// </summary>
        protected NetPacketHead PeekNetPacket()
        {
            NetPacketHead packetHead = new NetPacketHead();
            packetHead.Version = BitConverter.ToInt32(_netDataBuffer, 0);
            packetHead.PType = (PacketType)BitConverter.ToInt32(_netDataBuffer, 4);
            packetHead.MType =(MSGType) BitConverter.ToInt32(_netDataBuffer, 8);
            packetHead.Len = ReadPacketLength();
            return packetHead;
        }
        /// <summary>
        /// Precondition: IsFullNetPacket is true; otherwise the copy below runs past the valid
        /// data.
        /// </summary>
        protected NetPacket PickNetPacket()
        {
            NetPacketHead packetHead = this.PeekNetPacket();

            //提取网络封包，并取出里面的数据
            NetPacket netPacket = new NetPacket();
            netPacket.PacketHead = packetHead;

            byte[] buffer = new byte[packetHead.Len];
            Array.Copy(_netDataBuffer, NetPacketHead.HEAD_SIZE, buffer, 0, packetHead.Len);
            
            switch (packetHead.PType)
            {
                case PacketType.STRING:
                    netPacket.Data = Encoding.Default.GetString(buffer);
                    break;
                case PacketType.BINARY:
                    netPacket.Data = buffer;
                    break;
                case PacketType.COMPLEX:
                    // COMPLEX payloads stay serialized. The caller gets a MemoryStream rewound to
                    // position 0 and is left to deserialize it.
                    MemoryStream stream = new MemoryStream();
                    stream.Write(buffer, 0, buffer.Length);
                    stream.Position = 0;
                    netPacket.Data = stream;
                    break;
            }

            
            //将已经copy走的数据从_netDataBuffer中去掉
            Array.Copy(_netDataBuffer, NetPacketHead.HEAD_SIZE + packetHead.Len, _netDataBuffer, 0, _netDataOffset - (NetPacketHead.HEAD_SIZE + packetHead.Len));
            // Together with the shift above, this drops the taken packet. With 40 bytes buffered
            // and a payload of 10, 26 bytes are removed, the remaining 14 move to offset 0, and
            // _netDataOffset becomes 14.
            _netDataOffset -= (NetPacketHead.HEAD_SIZE + packetHead.Len);
            return netPacket;
        }

        /// <summary>
        /// Returns a new T on each call. Activator.CreateInstance&lt;T&gt; needs T to have a public
        /// parameterless constructor and throws otherwise.
        /// </summary>
        public ISerializeHelper SerializeHelper<T>() where T : ISerializeHelper
        {
            return Activator.CreateInstance<T>();
        }

        protected abstract void SendPacket(NetPacket packet);
    }

    #region TCP NetPacketService

    /// <summary>
    /// Blocking TCP service: ReceivePacket waits on the stream and SendPacket writes synchronously.
    /// </summary>
    public class NetPacketTcpService : NetPacketService
    {
        public NetPacketTcpService(NetworkStream netStream)
            : base(netStream)
        {

        }

        public override NetPacket ReceivePacket()
        {
            // Bytes left after one packet stay buffered, so when a single read brought several
            // packets, later calls return them without reading again.
            while (true)
            {
                //如果缓冲区中已经有了一个包，则直接返回之
                if (this.IsFullNetPacket())
                    return this.PickNetPacket();

                //如果没有一个完整的网络封包，则继续等待网络数据，直到能组成一个封包返回
                Int32 length = _netStream.Read(_tempBuffer, 0, BUFFER_SIZE);
                //对方已关闭连接, 不会再有数据
                if (length <= 0)
                    return null;
                // Each read brings at most BUFFER_SIZE (1024) bytes and the valid data never
                // exceeds the buffer, so growing by 2048 always makes room for the append.
                // Example: with 65000 bytes buffered and a 1000-byte read, 66000 exceeds 65536, so
                // the buffer grows to 67584.
                if (length + _netDataOffset > _netDataBuffer.Length)
                {
                    Array.Resize<byte>(ref this._netDataBuffer, _netDataBuffer.Length + 2048);
                }
                Array.Copy(_tempBuffer, 0, _netDataBuffer, _netDataOffset, length);
                _netDataOffset += length;
            }
        }

        protected override void SendPacket(NetPacket packet)
        {
            // Incomplete packets are dropped before anything is written, so no partial header
            // reaches the stream.
            if (packet == null || packet.Data == null||packet.PacketHead==null)
            {
                return;
            }
            //设置PacketHead.Len
            switch (packet.PacketHead.PType)
            {
                // STRING and BINARY lengths are recomputed here from the payload, overriding
                // whatever the caller set. COMPLEX keeps the Len set by SendObject.
                case PacketType.STRING:
                    packet.PacketHead.Len = Encoding.Default.GetBytes(Convert.ToString(packet.Data)).Length;
                    break;
                case PacketType.BINARY:
                    packet.PacketHead.Len = ((byte[])packet.Data).Length;
                    break;
                case PacketType.COMPLEX:
                    break;
            }
            //写数据到网络 包PacketHead(版本号 + PacketType + MSGType + 数据长度) + Data
            //Version
            _netStream.Write(
                BitConverter.GetBytes(packet.PacketHead.Version), 0, Marshal.SizeOf(packet.PacketHead.Version)); 
            //PacketType
            _netStream.Write(
                BitConverter.GetBytes((Int32)packet.PacketHead.PType), 0, 4);
            //MSGType
            _netStream.Write(
                BitConverter.GetBytes((Int32)packet.PacketHead.MType), 0, 4);
            //Len
            _netStream.Write(
                BitConverter.GetBytes(packet.PacketHead.Len), 0, Marshal.SizeOf(packet.PacketHead.Len));
            //Data
            byte[] data = null;
            // The payload is encoded again by type after the header. COMPLEX objects are
            // protobuf-serialized here, and an unknown PacketType leaves data null so that only
            // the header is sent.
            switch (packet.PacketHead.PType)
            {
                case PacketType.STRING:
                    data = Encoding.Default.GetBytes(Convert.ToString(packet.Data));
                    break;
                case PacketType.BINARY:
                    data = (byte[])packet.Data;
                    break;
                case PacketType.COMPLEX:
                    MemoryStream ms = new MemoryStream();
                    Serializer.Serialize(ms, packet.Data);
                    data = ms.ToArray();
                    break;
            }
            if(data!=null)
                _netStream.Write(data, 0, data.Length);
        }
    }

    #endregion

    /// <summary>
    /// Pairs a NetworkStream with a NetPacketHead as fields of one internal object.
    /// </summary>
    internal sealed class WriteNetStreamASyncCallbackParam
    {
        internal NetworkStream netStream;
        internal NetPacketHead packetHead;
    }
}
