/*
 * Protobuf message carrying one player's round countdown state, with members tagged 1 to 6.
 */
using UnityEngine;
using TcpLabCommon;
using ProtoBuf;
//表示计时的类，用于记录玩家是否要继续玩游戏
[ProtoContract]
public class TimeOutInfo {

    [ProtoMember(1)]
    public MSGType mType;

    [ProtoMember(2)]
    public string timeoutId;

    [ProtoMember(3)]
    public int curCircle;

    [ProtoMember(4)]
    public bool isDeal;

    [ProtoMember(5)]
    public float detailCircle;  //这一轮的倒计时剩余时间


    [ProtoMember(6)]
    public string playerId;


}
