/*
 * Protobuf message holding a single int Step as field 1.
 */
using ProtoBuf;




[ProtoContract]
public class RoleStateInfo
{
    private int step;
    
    [ProtoMember(1)]
    public int Step
    {
        get
        {
            return step;
        }
        set
        {
            step = value;
        }
    }
}
