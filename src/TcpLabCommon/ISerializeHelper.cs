/*
 * An empty interface in TcpLabCommon that declares no members.
 */
namespace TcpLabCommon
{
    public interface ISerializeHelper
    {
    }
}
