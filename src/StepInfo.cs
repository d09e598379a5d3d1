/*
 * Protobuf message with the step at field 1 and x, y, z floats at fields 2 to 4. These field
 * numbers fix the wire format, so changing them would break messages exchanged with the other
 * side.
 */
using ProtoBuf;

[ProtoContract]
public class StepInfo
{
    private int step;
    private float x;
    private float y;
    private float z;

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

    [ProtoMember(2)]
	public float X
	{
		get
		{
			return x;
		}
		set
		{
			x = value;
		}
	}

	[ProtoMember(3)]
	public float Y
	{
		get
		{
			return y;
		}
		set
		{
			y = value;
		}
	}

	[ProtoMember(4)]
	public float Z
	{
		get
		{
			return z;
		}
		set
		{
			z = value;
		}
	}
}
