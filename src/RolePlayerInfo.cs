/*
 * Protobuf-serializable state of one role a player holds. It stores ids and name, the current
 * dress, walk and idle motions, pet and entrance sound, win and loss counts, and leader, prepared,
 * online and AI flags. The properties carry ProtoMember tags 1 to 14 in declaration order, and
 * those numbers, not the names, identify fields on the wire. PlayerInfo keeps these objects by
 * string key in Dic_allRolesInfo.
 */
using UnityEngine;
using ProtoBuf;
[ProtoContract]
public class RolePlayerInfo
{
	#region private fields

	private string playerID;

	private string roleID;
	
	private string name;

	private string currentDress;

	private string currentWalkMotion;
	
	private string currentIdleMotion;

	private string currentPet;
	
	private string currentEntranceSound;

	/// <summary>
	/// Per-role tallies, separate from the counts on PlayerInfo itself.
	/// </summary>
	private int victoryNum;
	
	private int failNum;
	
	private bool isLeader;
	
	private bool isPrepare;
	
	private bool isOnline;
	
	private bool isAI;
	#endregion

	#region public properties

	[ProtoMember(1)]
	public string PlayerID {
		get {
			return this.playerID;
		}
		set {
			this.playerID = value;
		}
	}

	[ProtoMember(2)]
	public string RoleID {
		get {
			return this.roleID;
		}
		set {
			this.roleID = value;
		}
	}

	[ProtoMember(3)]
	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}


	/// <summary>
	/// The current cosmetic choices are kept as strings.
	/// </summary>
	[ProtoMember(4)]
	public string CurrentDress {
		get {
			return this.currentDress;
		}
		set {
			this.currentDress = value;
		}
	}

	[ProtoMember(5)]
	public string CurrentWalkMotion {
		get {
			return this.currentWalkMotion;
		}
		set {
			this.currentWalkMotion = value;
		}
	}
	[ProtoMember(6)]
	public string CurrentIdleMotion {
		get {
			return this.currentIdleMotion;
		}
		set {
			this.currentIdleMotion = value;
		}
	}
	[ProtoMember(7)]
	public string CurrentPet {
		get {
			return this.currentPet;
		}
		set {
			this.currentPet = value;
		}
	}


	[ProtoMember(8)]
	public string CurrentEntranceSound {
		get {
			return this.currentEntranceSound;
		}
		set {
			this.currentEntranceSound = value;
		}
	}

	[ProtoMember(9)]
	public int VictoryNum {
		get {
			return this.victoryNum;
		}
		set {
			this.victoryNum = value;
		}
	}
	
	[ProtoMember(10)]
	public int FailNum {
		get {
			return this.failNum;
		}
		set {
			this.failNum = value;
		}
	}

	/// <summary>
	/// Changing any tag number breaks data encoded with the old tags.
	/// </summary>
	[ProtoMember(11)]
	public bool IsLeader {
		get {
			return this.isLeader;
		}
		set {
			this.isLeader = value;
		}
	}

	[ProtoMember(12)]
	public bool IsPrepare {
		get {
			return this.isPrepare;
		}
		set {
			this.isPrepare = value;
		}
	}

	[ProtoMember(13)]
	public bool IsOnline {
		get {
			return this.isOnline;
		}
		set {
			this.isOnline = value;
		}
	}

	[ProtoMember(14)]
	public bool IsAI {
		get {
			return this.isAI;
		}
		set {
			this.isAI = value;
		}
	}
	#endregion
}
