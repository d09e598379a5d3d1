/*
 * Defines the protobuf-net message classes the game exchanges, each derived from MSGBase, plus
 * MSGFlag, a set of string result codes. Each class only holds fields: ProtoContract marks it
 * serializable, and each ProtoMember number is that field's tag in the encoded bytes, so both ends
 * must agree on the numbers rather than on the field names. Requests (MSGReq...) and replies
 * (MSGRes...) come in pairs by name, and several classes carry an MSGType value that names another
 * message kind. MSGManager creates one instance of each class by reflection, using the MSGType
 * member whose name matches the class name.
 */
using System;
using System.Collections.Generic;
using TcpLabCommon;
using ProtoBuf;

#region 游戏


/// <summary>
/// scratchType reuses the MSGType enum, so the kind of scratch is named by a message type rather
/// than by a separate enum.
/// </summary>
[ProtoContract]
public class MSGCompleteScratch : MSGBase
{
    [ProtoMember(1)]
    public string playerID;
    [ProtoMember(2)]
    public int number;
    [ProtoMember(3)]
    public int circle;
    [ProtoMember(4)]
    public MSGType scratchType;
    [ProtoMember(5)]
    public string scratchId;
}

[ProtoContract]
public class MSGMoveComplete : MSGBase
{
    /// <summary>
    /// The initializer gives a new message an empty map, so a sender adds entries without having to
    /// create the map first.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, StepInfo> dic_players = new Dictionary<string, StepInfo>(); //<玩家ID,玩家信息>  
    [ProtoMember(2)]
    public int circle;
    [ProtoMember(3)]
    public string msgId;
    /// <summary>
    /// moveType is an MSGType, the same kind of value MSGMove.moveType carries, so a move and its
    /// completion can name the same kind.
    /// </summary>
    [ProtoMember(4)]
    public MSGType moveType;
    [ProtoMember(5)]
    public string itemId;
}


[ProtoContract]
public class MSGShowNum : MSGBase
{
    [ProtoMember(1)]
    public string playerId;
}

[ProtoContract]
public class MSGReqUseNum : MSGBase
{
    [ProtoMember(1)]
    public int num;
}

[ProtoContract]
public class MSGReqContinue : MSGBase
{
    [ProtoMember(1)]
    public int circle;
    [ProtoMember(2)]
    public string playerId;
}

[ProtoContract]
public class MSGUpdateTimeSphere : MSGBase
{
    [ProtoMember(1)]
    public float curTime;

}


[ProtoContract]
public class MSGReqVictory : MSGBase
{
    [ProtoMember(1)]
    public string playerId;
    [ProtoMember(2)]
    public int victoryStep;
    [ProtoMember(3)]
    public int circle;
}

[ProtoContract]
public class MSGResVictory : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
    /// <summary>
    /// Initialized so that a reply with no scores still has an empty, non-null map.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<string, Score> dic_playerScore = new Dictionary<string, Score>();

}

[ProtoContract]
public class MSGReqTrusteeship : MSGBase
{
    [ProtoMember(1)]
    public Boolean truseeship;
}

[ProtoContract]
public class MSGResTrusteeship : MSGBase
{
    [ProtoMember(1)]
    public string msgFlag;
    [ProtoMember(2)]
    public String playerId;
    [ProtoMember(3)]
    public Boolean Trusteeship;
}

[ProtoContract]
public class MSGSyncGameData : MSGBase
{
    /// <summary>
    /// Maps a string key to an int step count. The initializer keeps the map non-null when a sync
    /// carries no steps.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, int> dic_allsteps = new Dictionary<string, int>();
    /// <summary>
    /// Sent alongside dic_allsteps in the same message, so steps and buffs are synchronized
    /// together.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<string, BuffInfo> dic_buffs = new Dictionary<string, BuffInfo>();
    [ProtoMember(3)]
    public string description;
}

[ProtoContract]
public class MSGSyncAPlayerGameData : MSGBase
{
    [ProtoMember(1)]
    public string playerId;
    /// <summary>
    /// Only this player's buffs, as a list, unlike MSGSyncGameData, which maps keys to one BuffInfo
    /// each.
    /// </summary>
    [ProtoMember(2)]
    public List<BuffInfo> ls_buffs = new List<BuffInfo>();
    [ProtoMember(3)]
    public string description;
}

[ProtoContract]
public class MSGReqLeaveGame : MSGBase
{
    public string gameId;
}

[ProtoContract]
public class MSGMeetBlock : MSGBase
{
    [ProtoMember(1)]
    public string blockId;
    [ProtoMember(2)]
    public string playerId;
    [ProtoMember(3)]
    public int cicle;
    [ProtoMember(4)]
    public int wayNum;
    [ProtoMember(5)]
    public string ownerId;
    [ProtoMember(6)]
    public string usePlayerMotion;
    [ProtoMember(7)]
    public string usePlayerSound;

}

[ProtoContract]
public class MSGMeetPlayer : MSGBase
{
    [ProtoMember(1)]
    public string beMeetedPlayerId;
    [ProtoMember(2)]
    public string triggerPlayerId;

}


[ProtoContract]
public class MSGReqUseChoose : MSGBase
{
    [ProtoMember(1)]
    public string chooseId;
    [ProtoMember(2)]
    public int cicle;
    [ProtoMember(3)]
    public string msgId;
}


[ProtoContract]
public class MSGResUseChoose : MSGBase
{
    [ProtoMember(1)]
    public string playerId;         //触发选择的玩家ID
    [ProtoMember(2)]
    public string targetPlayerId;   //被选择的玩家ID
    [ProtoMember(3)]
    public string chooseId;         //选择的选项ID
}


[ProtoContract]
public class MSGUseChoose : MSGBase
{
    [ProtoMember(1)]
    public string playerId;             //要求选择玩家ID
    [ProtoMember(2)]
    public List<string> ls_chooses = new List<string>(); //可选择玩家列表
    [ProtoMember(3)]
    public string title;
    [ProtoMember(4)]
    public string chooseId;
    [ProtoMember(5)]
    public string chooseType;           //选择类型
}

[ProtoContract]
public class MSGMove : MSGBase
{
    /// <summary>
    /// Each entry pairs a string key with an int step value. The initializer means an empty move
    /// still serializes a valid, empty map.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, int> dic_steps = new Dictionary<string, int>();
    [ProtoMember(2)]
    public MSGType moveType;    //移动类型
    [ProtoMember(3)]
    public string moveId;       //移动道具ID
    [ProtoMember(4)]
    public string soundId;

}

[ProtoContract]
public class MSGUpdateMoney : MSGBase
{
    [ProtoMember(1)]
    public int coin;
    [ProtoMember(2)]
    public int diamond;
}

[ProtoContract]
public class MSGUpdateBuff : MSGBase
{
    /// <summary>
    /// Each key maps to a whole list of BuffInfo, so one message can replace several buffs per key
    /// at once.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, List<BuffInfo>> dic_buffs = new Dictionary<string, List<BuffInfo>>();
}

[ProtoContract]
public class MSGAddBlock : MSGBase
{
    [ProtoMember(1)]
    public int wayId;
    [ProtoMember(2)]
    public string blockId;
    [ProtoMember(3)]
    public string ownerId;

    /// <summary>
    /// remove lets this one message both place and take away a block on wayId. When a sender leaves
    /// it unset, the value is false, which means add.
    /// </summary>
    [ProtoMember(4)]
    public bool remove = false;

}

[ProtoContract]
public class MSGReqUseExpression : MSGBase
{
    [ProtoMember(1)]
    public string expressionId;
}

[ProtoContract]
public class MSGResUseExpression : MSGBase
{
    [ProtoMember(1)]
    public string playerId;
    [ProtoMember(2)]
    public string expressionId;
}

[ProtoContract]
public class MSGPlayerTimeOut : MSGBase
{
    /// <summary>
    /// Created up front so that receivers and senders can fill timeOutInfo's fields without a null
    /// check.
    /// </summary>
    [ProtoMember(1)]
    public TimeOutInfo timeOutInfo = new TimeOutInfo();
}

[ProtoContract]
public class MSGPlayerScreenOut : MSGBase
{
    /// <summary>
    /// isout and the matching isin in MSGPlayerScreenIn start false, so only a sender that sets
    /// them reports a change.
    /// </summary>
    [ProtoMember(1)]
    public bool isout = false;
}
[ProtoContract]
public class MSGPlayerScreenIn : MSGBase
{
    [ProtoMember(1)]
    public bool isin = false;
}

[ProtoContract]
public class MSGReqRating : MSGBase
{
}

[ProtoContract]
public class MSGResRating : MSGBase
{
    [ProtoMember(1)]
    public string url;
}
#endregion

/// <summary>
/// Holds string result codes. Because they are compared as strings, renaming a constant leaves the
/// encoded message unchanged, but editing a value changes what receivers match and display.
/// </summary>
public class MSGFlag
{
    /// <summary>
    /// SUCCESS and FAIL are plain codes; the constants after them hold readable text meant to be
    /// shown to the player as it is.
    /// </summary>
    public const string SUCCESS = "SUCCESS";
    public const string FAIL = "FAIL";
    public const string NOUSER = "账号不存在";
    public const string CREATEROOMFAIL = "创建房间失败";
    public const string ROOMISFULL = "房间已满";
    public const string PLAYERHASEXIST = "已经存在当前玩家";
    public const string ROOMNOTEXIST = "房间不存在";
    public const string PASSWORDWRONG = "密码不正确";
    public const string ROOMHASPWD = "房间有密码";
    public const string ACCOUNTHASEXIST = "账号已存在";
    public const string ACCOUNTNOTAllOW = "账号不合法";
    public const string PASSWORDNOTAllOW = "密码不合法";
    public const string NAMENOTAllOW = "姓名不合法";
    public const string NAMEHASEXIST = "角色名称已存在";
    public const string ROLEHASEXIST = "角色已存在";
    public const string PLAYNAMEHASEXIST = "昵称已经存在";
    public const string CHANNELHASFULL = "当前频道人数已满";
    public const string STARTGAMEFAIL = "启动游戏失败";
    public const string PLAYERNOTEXIST = "玩家不存在";
    public const string GAMEHASBEGIN = "游戏已经启动";
    public const string GAMENOTEXIST = "游戏局不存在";
    public const string COINNOTENOUGH = "刮刮币不足";
    public const string DIAMONDNOTENOUGH = "钻石不足 ";
    public const string NOTHASBADBUFF = "不存在不利状态来交换";
    public const string BEDEFEND = "被对方抵挡";
    public const string HASSlient = "沉默状态,不允许使用卡片";
    public const string WAYHASBLOCK = "当前道路已有路障";
    public const string DONOTHASCHANGENAMECARD = "没有改名卡";
}
