/*
 * Declares the message contracts serialized with protobuf-net; each class derives from the empty
 * MSGBase and marks its encoded fields with ProtoMember tags. Request-named types carry
 * parameters, and most response-named types pair a msgFlag string with result data. Encoding
 * depends on tag numbers and field types rather than on field names or declaration order. Changing
 * a tag number breaks compatibility with any peer that still uses the old number.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Declares no fields and no ProtoInclude, so it adds nothing to any subtype's encoded form.
/// </summary>
[ProtoBuf.ProtoContract]
public class MSGBase
{

}

[ProtoBuf.ProtoContract]
public class MSGAgreeInviteFriend : MSGBase
{
	/// <summary>
	/// Tags 1 to 5 are the field keys on the wire; keep them fixed when renaming or reordering
	/// these fields.
	/// </summary>
	[ProtoMember(1)]
	public string myChannelId;
	[ProtoMember(2)]
	public string reqChannelId;
	[ProtoMember(3)]
	public int roomId;
	[ProtoMember(4)]
	public string roleId;
	[ProtoMember(5)]
	public bool agree;
}

[ProtoBuf.ProtoContract]
public class MSGResAgreeInviteFriend : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public string channelId;
	[ProtoMember(3)]
	public int currentPlayerNum;
}

[ProtoBuf.ProtoContract]
public class MSGResInviteFriend : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
}

[ProtoBuf.ProtoContract]
public class MSGReqKickPlayer : MSGBase
{
	[ProtoMember(1)]
	public string playerId;
}

/// <summary>
/// Carries no fields, so the message type alone is the request, and an empty protobuf message
/// encodes to zero bytes.
/// </summary>
[ProtoBuf.ProtoContract]
public class MSGReqGetAllDress : MSGBase
{

}

[ProtoBuf.ProtoContract]
public class MSGResGetAllDress : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	/// <summary>
	/// Encoded as a repeated field under tag 2; Content must itself be a type protobuf-net can
	/// serialize.
	/// </summary>
	[ProtoMember(2)]
	public List<Content> ls_dress;
}

[ProtoBuf.ProtoContract]
public class MSGReqGetAllMotion : MSGBase
{

}

[ProtoBuf.ProtoContract]
public class MSGResGetAllMotion : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public List<Content> ls_motion;
}

[ProtoBuf.ProtoContract]
public class MSGReqGetAllSound : MSGBase
{

}

[ProtoBuf.ProtoContract]
public class MSGResGetAllSound : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public List<Content> ls_sound;
}

[ProtoBuf.ProtoContract]
public class MSGReqGetAllPet : MSGBase
{

}

[ProtoBuf.ProtoContract]
public class MSGResGetAllPet : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public List<Content> ls_pet;
}

/// <summary>
/// Shares the category, detailCategory and contentId shape with MSGReqUnLoadContent, but the fourth
/// field is used here and equip there.
/// </summary>
[ProtoBuf.ProtoContract]
public class MSGReqUseContent : MSGBase
{
	[ProtoMember(1)]
	public string category;
	[ProtoMember(2)]
	public string detailCategory;
	[ProtoMember(3)]
	public string contentId;
	[ProtoMember(4)]
	public bool used;
}

[ProtoBuf.ProtoContract]
public class MSGReqUnLoadContent : MSGBase
{
	[ProtoMember(1)]
	public string category;
	[ProtoMember(2)]
	public string detailCategory;
	[ProtoMember(3)]
	public string contentId;
	[ProtoMember(4)]
	public bool equip;
}

[ProtoBuf.ProtoContract]
public class MSGReqContentRandom : MSGBase
{
	[ProtoMember(1)]
	public string category;
	[ProtoMember(2)]
	public string detailCategory;
	[ProtoMember(3)]
	public bool isRandom;
}

[ProtoBuf.ProtoContract]
public class MSGVerifyConnect : MSGBase
{
	[ProtoMember(1)]
	public string info;
}

[ProtoBuf.ProtoContract]
public class MSGReqChangeName : MSGBase
{
	[ProtoMember(1)]
	public string newName;
}

[ProtoBuf.ProtoContract]
public class MSGResChangeName : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public string newName;
}

[ProtoBuf.ProtoContract]
public class MSGReqVerifyPaySuccess : MSGBase
{
	[ProtoMember(1)]
	public string receipt;
	/// <summary>
	/// No ProtoMember tag, so protobuf-net leaves this field out of the encoded message and it
	/// never crosses the wire.
	/// </summary>
	public string playerId;
}

[ProtoBuf.ProtoContract]
public class MSGReqBeginGame : MSGBase
{
	[ProtoMember(1)]
	public bool begin;
}

[ProtoBuf.ProtoContract]
public class MSGResBeginGame : MSGBase
{
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public GameInfo gameInfo;
}

[ProtoBuf.ProtoContract]
public class MSGReady : MSGBase
{
	[ProtoMember(1)]
	public bool ready;
}	

[ProtoBuf.ProtoContract]
public class MSGOrder : MSGBase
{
	[ProtoMember(1)]
	public int number;
}

[ProtoBuf.ProtoContract]
public class MSGResOrder : MSGBase
{
	[ProtoMember(1)]
	public int order;
}

[ProtoBuf.ProtoContract]
public class MSGGameStart : MSGBase
{
	/// <summary>
	/// Initialized so a newly constructed message holds an empty, non-null map; entries are keyed
	/// by string with int values.
	/// </summary>
	[ProtoMember(1)]
	public Dictionary<string, int> dic_order = new Dictionary<string, int>();
}

[ProtoBuf.ProtoContract]
public class MSGScratch : MSGBase
{
	[ProtoMember(1)]
	public string playerId;
	[ProtoMember(2)]
	public int num;
	[ProtoMember(3)] 
	public string buffId;
	[ProtoMember(4)]
	public int circle;
	/// <summary>
	/// Tags 7 and 8 are declared before 5 and 6; protobuf-net matches fields by tag number, so this
	/// order does not change the encoding.
	/// </summary>
	[ProtoMember(7)]
	public TcpLabCommon.MSGType scratchType;
	[ProtoMember(8)]
	public string scratchId;
	/// <summary>
	/// Both maps start empty rather than null, so code can add entries straight after construction.
	/// </summary>
	[ProtoMember(5)]
	public Dictionary<string, int> dic_allsteps = new Dictionary<string, int>();
	/// <summary>
	/// Each key maps to a list of BuffInfo, which must also be serializable by protobuf-net.
	/// </summary>
	[ProtoMember(6)]
	public Dictionary<string, List<BuffInfo>> dic_buffs = new Dictionary<string, List<BuffInfo>>();

}

[ProtoBuf.ProtoContract]
public class MSGReScratch : MSGBase
{
	[ProtoMember(1)]
	public string playerId;
}

[ProtoBuf.ProtoContract]
public class MSGReqUseProp : MSGBase
{
	[ProtoMember(1)] 
	public string targetPlayerId;
	[ProtoMember(2)]
	public string propId;
	[ProtoMember(3)]
	public int circle;
}

[ProtoBuf.ProtoContract]
public class MSGResUseProp : MSGBase
{
	/// <summary>
	/// Twelve tagged fields; new fields need unused tag numbers above 12 to stay compatible.
	/// </summary>
	[ProtoMember(1)]
	public string msgFlag;
	[ProtoMember(2)]
	public string usePlayerId;
	[ProtoMember(3)]
	public string targetPlayerId;
	[ProtoMember(4)]
	public string propId;
	[ProtoMember(5)]
	public string usePlayerMotion;
	[ProtoMember(6)]
	public string targetPlayerMotion;
	[ProtoMember(7)]
	public string usePlayerSound;
	[ProtoMember(8)]
	public string targetPlayerSound;
	[ProtoMember(9)]
	public bool removeProp;
	[ProtoMember(10)]
	public bool isDefend;
	[ProtoMember(11)]
	public string extBuffId;
	[ProtoMember(12)]
	public string extBuffState;
	
}

[ProtoBuf.ProtoContract]
public class MSGUpdateCircle : MSGBase
{
	[ProtoMember(1)]
	public int circle;
}
