/*
 * Holds five purchase fields that protobuf-net serializes under fixed member numbers.
 */
using ProtoBuf;

[ProtoContract]
public class PurchaseModel
{
	/// <summary>
	/// The wire format keys values by these numbers, not names, so renumbering misreads stored
	/// data.
	/// </summary>
	[ProtoMember(1)]
	public string roleId;

	[ProtoMember(2)]
	public string bigCategory;

	[ProtoMember(3)]
	public string category;

	[ProtoMember(4)]
	public string merId;

	[ProtoMember(5)]
	public int numberOrIndex;
}
