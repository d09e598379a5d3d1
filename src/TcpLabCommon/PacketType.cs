namespace TcpLabCommon
{
    /// <summary>
    /// 数据报类型 文本、二进制、对象
    /// </summary>
    public enum PacketType
    {
        STRING,
        BINARY,
        COMPLEX
    }
}
