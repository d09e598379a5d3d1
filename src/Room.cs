/*
 * Holds one room's settings, owner and joined players as a protobuf-net contract, with nested
 * enums for battle mode, game mode and room state. Each member is identified on the wire by its
 * ProtoMember tag, not its name, so tags 1 to 12 must stay fixed and unique for one side to read
 * what the other wrote.
 */
using System;
using ProtoBuf;

/// <summary>
/// 房间
/// </summary>
[ProtoContract]
public class Room
{
    private int id;
    /// <summary>
    /// 房间id
    /// </summary>
    [ProtoMember(1)]
    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    private string name;
    /// <summary>
    /// 房间名称
    /// </summary>
    [ProtoMember(2)]
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    private string password;
    /// <summary>
    /// 房间密码
    /// </summary>
    [ProtoMember(3)]
    public string Password
    {
        get { return password; }
        set { password = value; }
    }

    private int mapId;
    /// <summary>
    /// 房间地图id
    /// </summary>
    [ProtoMember(4)]
    public int MapId
    {
        get { return mapId; }
        set { mapId = value; }
    }

    private GameMode mGameMode;
    /// <summary>
    /// 游戏模式
    /// </summary>
    [ProtoMember(5)]
    public GameMode MGameMode
    {
        get { return mGameMode; }
        set { mGameMode = value; }
    }
    private RoomState mRoomState;
    /// <summary>
    /// 房间状态
    /// </summary>
    [ProtoMember(6)]
    public RoomState MRoomState
    {
        get { return mRoomState; }
        set { mRoomState = value; }
    }

    private string roomOwnerID;
    /// <summary>
    /// 房主id
    /// </summary>
    [ProtoMember(7)]
    public string RoomOwnerID
    {
        get { return roomOwnerID; }
        set { roomOwnerID = value; }
    }

    /// <summary>
    /// Null until assigned, since nothing here creates the array, so readers should check it before
    /// indexing.
    /// </summary>
    private RolePlayerInfo[] playInfos;
    /// <summary>
    /// 加入游戏的玩家信息
    /// </summary>
    [ProtoMember(8)]
    public RolePlayerInfo[] PlayInfos
    {
        get { return playInfos; }
        set { playInfos = value; }
    }

    private BattleMode mBattleMode;
    /// <summary>
    /// 游戏战斗模式
    /// </summary>
    [ProtoMember(9)]
    public BattleMode MBattleMode
    {
        get { return mBattleMode; }
        set { mBattleMode = value; }
    }

    /// <summary>
    /// From tag 10 on, the attribute sits on the private field, so protobuf-net reads and writes
    /// the field directly and the property beside it just wraps it.
    /// </summary>
    [ProtoMember(10)]
    private int timeSphereNum;
    /// <summary>
    /// 玩家时域闪现数量限制
    /// </summary>
    public int TimeSphereNum
    {
        get { return timeSphereNum; }
        set { timeSphereNum = value; }
    }
    [ProtoMember(11)]
    private bool isTutorial;
    /// <summary>
    /// 是否开启教程
    /// </summary>
    public bool IsTutorial
    {
        get { return isTutorial; }
        set { isTutorial = value; }
    }

    [ProtoMember(12)]
    private bool isSysCre;
    /// <summary>
    /// 是否系统创建
    /// </summary>
    public bool IsSysCre
    {
        get { return isSysCre; }
        set { isSysCre = value; }
    }


    /// <summary>
    /// 战斗类型
    /// </summary>
    public enum BattleMode
    {
        /// <summary>
        /// Enums travel as their numeric values, so a new Room with no battle mode set reports
        /// Single, the 0 entry.
        /// </summary>
        Single = 0, //单人模式
        Multi = 1,  //多人模式
    }

    /// <summary>
    /// 游戏模式
    /// </summary>
    public enum GameMode
    {
        /// <summary>
        /// Renumbering these entries would change what already-sent numbers mean; survival, being
        /// 0, is also the mode of a room never given one.
        /// </summary>
        survival = 0,   //生存模式
        landlord = 1,    //谁是地主模式
        escape = 2,      //逃亡模式
        team = 3,       //团队模式
    }

    /// <summary>
    /// 房间状态
    /// </summary>
    public enum RoomState
    {
        /// <summary>
        /// None is 0 and so is the state of any Room whose MRoomState was never set.
        /// </summary>
        None = 0,   //没有状态
        Waiting = 1,    //等待玩家
        Playing = 2,    //游戏中
    }
}
