/*
 * Holds one chat message as a protobuf contract: the text, whether it is sent or received, a Hall,
 * Room or Private channel, and sender and receiver ids. Each property maps to a fixed field
 * number. The properties are plain, with no checks, so any string may be null.
 */
using ProtoBuf;

/// <summary>
/// One chat line sent with MSGTalk: its text, whether it is sent or received, the channel it
/// belongs to, who sent it and, for private chat, who gets it.
/// </summary>
[ProtoContract]
public class ChatInfo
{
    /// <summary>
    /// Send is the first member and so has the value 0, which a new instance holds until it is set.
    /// </summary>
    public enum SendType
    {
        Send,
        Receive
    }

    public enum ContentType
    {
        Hall,
        Room,
        Private
    }

    private string chatContent;
    private SendType mSendType;
    private ContentType mContentType;
    private string senderPlayerID;
    private string senderRoleID;
    private string senderName;
    private string receiverPlayerID;
    private string receiverRoleID;

    /// <summary>
    /// Field numbers 1 to 8 identify each value on the wire. Both ends of a message must use the
    /// same numbering, so a number must not be changed or reused for another field.
    /// </summary>
    [ProtoMember(1)]
    public string ChatContent
    {
        get { return chatContent; }
        set { chatContent = value; }
    }

    [ProtoMember(2)]
    public SendType MSendType
    {
        get { return mSendType; }
        set { mSendType = value; }
    }

    [ProtoMember(3)]
    public ContentType MContentType
    {
        get { return mContentType; }
        set { mContentType = value; }
    }

    [ProtoMember(4)]
    public string SenderPlayerID
    {
        get { return senderPlayerID; }
        set { senderPlayerID = value; }
    }

    [ProtoMember(5)]
    public string SenderRoleID
    {
        get { return senderRoleID; }
        set { senderRoleID = value; }
    }

    [ProtoMember(6)]
    public string SenderName
    {
        get { return senderName; }
        set { senderName = value; }
    }

    [ProtoMember(7)]
    public string ReceiverPlayerID
    {
        get { return receiverPlayerID; }
        set { receiverPlayerID = value; }
    }

    [ProtoMember(8)]
    public string ReceiverRoleID
    {
        get { return receiverRoleID; }
        set { receiverRoleID = value; }
    }
}
