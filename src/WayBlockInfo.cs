using ProtoBuf;

[ProtoContract]
public class WayBlockInfo
{

    [ProtoMember(1)]
    public string id;

    [ProtoMember(2)]
    public string owner;

    //区分有几个路数
    //0 或 10 或 10,1,3 或者 2,5(此顺序是roads0子对象的顺序)
    [ProtoMember(3)]
    public string roadNum;


}
