/*
 * Defines a protobuf-net message holding only Age, on tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class Teacher
{
	[ProtoMember(1)]
	public int Age { get; set; }
}
