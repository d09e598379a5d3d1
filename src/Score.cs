/*
 * Protobuf message with one player's result: id, win flag, coin change, win streak and streak
 * bonus rate.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class Score {
    string playerId;

    /// <summary>
    /// Member tags 1 to 5 fix the wire layout, so changing them breaks decoding of messages from
    /// the peer.
    /// </summary>
    [ProtoMember(1)]
    public string PlayerId {
        get { return playerId; }
        set { playerId = value; }
    }

    bool victory;

    [ProtoMember(2)]
    public bool Victory {
        get { return victory; }
        set { victory = value; }
    }

    int winCoin;
    [ProtoMember(3)]
    public int WinCoin {
        get { return winCoin; }
        set { winCoin = value; }
    }

    int streak;
    [ProtoMember(4)]
    public int Streak {
        get { return streak; }
        set { streak = value; }
    }

    float streakAdd;
    [ProtoMember(5)]
    public float StreakAdd {
        get { return streakAdd; }
        set { streakAdd = value; }
    }
}
