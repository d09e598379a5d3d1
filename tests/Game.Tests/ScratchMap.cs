using System.IO;
using ProtoBuf;
using Xunit;

public class ScratchMap
{
    [Fact]
    public void buffs()
    {
        MSGUpdateBuff m = new MSGUpdateBuff();
        m.dic_buffs["a"] = new System.Collections.Generic.List<BuffInfo> { new BuffInfo { BuffId = "snail", LeftCircle = 2 } };
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, m);
        ms.Position = 0;
        MSGUpdateBuff r = Serializer.Deserialize<MSGUpdateBuff>(ms);
        File.WriteAllText("/tmp/h10/buff.txt", r.dic_buffs["a"][0].BuffId + " " + r.dic_buffs["a"][0].LeftCircle);
    }
}
