/*
 * Carries per-instance buff state in protobuf messages. BuffId, BornCircle and LeftCircle travel
 * as fields 1 to 3. BuffModel and IsActive are local only; BuffController sets them after the data
 * arrives and decrements LeftCircle each round once IsActive is true.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class BuffInfo
{
    private string buffId;
    private int bornCircle;
    private int leftCircle;
    private BuffConfigModel buffModel;
    private bool isActive;


    /// <summary>
    /// The protobuf field numbers, not the property names, identify the values on the wire, so
    /// changing a number breaks compatibility with the messages the other side sends.
    /// </summary>
    [ProtoMember(1)]
    public string BuffId
    {
        get
        {
            return buffId;
        }

        set
        {
            buffId = value;
        }
    }

    [ProtoMember(2)]
    public int BornCircle
    {
        get
        {
            return bornCircle;
        }

        set
        {
            bornCircle = value;
        }
    }

    [ProtoMember(3)]
    public int LeftCircle
    {
        get
        {
            return leftCircle;
        }

        set
        {
            leftCircle = value;
        }
    }


    /// <summary>
    /// Not serialized; looked up from config by BuffId through Utils.getBuffConfigModel.
    /// </summary>
    public BuffConfigModel BuffModel
    {
        get
        {
            return buffModel;
        }

        set
        {
            buffModel = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return isActive;
        }

        set
        {
            isActive = value;
        }
    }
}
