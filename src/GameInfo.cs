/*
 * A protobuf-net message that carries the state of one game: its players, the player whose turn it
 * is, round, multiplier, map, modes, tutorial flag and per-player maps. Each property wraps a
 * private field and adds no logic. The ProtoMember numbers are the wire tags, so changing or
 * reusing one would break compatibility with data serialized under the old numbering.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
public class GameInfo
{

    private string id;
    [ProtoMember(1)]
    public string Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    /// <summary>
    /// All players in the game; GameInfoController.init fills one HUD item for each entry, in array
    /// order.
    /// </summary>
    private RolePlayerInfo[] playInfos;
    [ProtoMember(2)]
    public RolePlayerInfo[] PlayInfos
    {
        get
        {
            return this.playInfos;
        }
        set
        {
            this.playInfos = value;
        }
    }

    private RolePlayerInfo currentOperator;
    [ProtoMember(3)]
    public RolePlayerInfo CurrentOperator
    {
        get
        {
            return this.currentOperator;
        }
        set
        {
            this.currentOperator = value;
        }
    }

    private int curCircle;
    [ProtoMember(4)]
    public int CurCircle
    {
        get
        {
            return this.curCircle;
        }
        set
        {
            this.curCircle = value;
        }
    }

    /// <summary>
    /// Read as a float; GameInfoController.updateTimes shows it as text.
    /// </summary>
    private float times;
    [ProtoMember(5)]
    public float Times
    {
        get
        {
            return this.times;
        }
        set
        {
            this.times = value;
        }
    }

    private int mapID;
    [ProtoMember(6)]
    public int MapID
    {
        get
        {
            return this.mapID;
        }
        set
        {
            this.mapID = value;
        }
    }

    private Room.GameMode gameMode;
    [ProtoMember(7)]
    public Room.GameMode GameMode
    {
        get
        {
            return this.gameMode;
        }
        set
        {
            this.gameMode = value;
        }
    }

    private string useTime;
    [ProtoMember(8)]
    public string UseTime
    {
        get
        {
            return this.useTime;
        }
        set
        {
            this.useTime = value;
        }
    }


    /// <summary>
    /// Created empty so that a newly built instance never has a null dictionary here.
    /// </summary>
    private Dictionary<string, string> dic_path = new Dictionary<string, string>();
    [ProtoMember(9)]
    public Dictionary<string, string> Dic_path
    {
        get
        {
            return this.dic_path;
        }
        set
        {
            this.dic_path = value;
        }
    }

    /// <summary>
    /// Keyed by an int, with a pair of strings for each key; also created empty.
    /// </summary>
    private Dictionary<int,KeyValuePair<string,string>> dic_blocks = new Dictionary<int, KeyValuePair<string, string>>();
    [ProtoMember(10)]
    public  Dictionary<int, KeyValuePair<string, string>> Dic_blocks
    {
        get
        {
            return this.dic_blocks;
        }
        set
        {
            this.dic_blocks = value;
        }
    }

    private Room.BattleMode mBattleMode;
    [ProtoMember(11)]
    public Room.BattleMode MBattleMode
    {
        get
        {
            return this.mBattleMode;
        }
        set
        {
            this.mBattleMode = value;
        }
    }

    private bool isTutorial;
    [ProtoMember(12)]
    public bool IsTutorial
    {
        get
        {
            return this.isTutorial;
        }
        set
        {
            this.isTutorial = value;
        }
    }

    /// <summary>
    /// Maps a string key to an int index; created empty like the other dictionaries.
    /// </summary>
    private Dictionary<string, int> dic_teamindex = new Dictionary<string, int>();
    [ProtoMember(13)]
    public Dictionary<string, int> Dic_teamindex
    {
        get
        {
            return this.dic_teamindex;
        }
        set
        {
            this.dic_teamindex = value;
        }
    }
}
