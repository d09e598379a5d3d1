/*
 * Defines a protobuf-net message for a student: id, name, class name, score strings and teachers,
 * on wire tags 1 to 5.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class Student
{
	[ProtoMember(1)]
	public int StudentId { get; set; }

	[ProtoMember(2)]
	public string Name { get; set; }

	[ProtoMember(3)]
	public string ClassName { get; set; }

	[ProtoMember(4)]
	public List<string> Ls_scores
	{
		get
		{
			return this.ls_scores;
		}
		set
		{
			this.ls_scores = value;
		}
	}

	[ProtoMember(5)]
	public List<Teacher> Ls_Teachers
	{
		get
		{
			return this.ls_Teachers;
		}
		set
		{
			this.ls_Teachers = value;
		}
	}

	/// <summary>
	/// The lists start empty, so the properties return null only if null is assigned.
	/// </summary>
	public List<string> ls_scores = new List<string>();

	public List<Teacher> ls_Teachers = new List<Teacher>();
}
