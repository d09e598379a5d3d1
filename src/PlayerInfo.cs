/*
 * Protobuf-serializable player record. It holds account data, currency, the chosen role, per-role
 * info and prop counts keyed by string, the current channel, room and game, session state, and
 * win/loss counts. Each property has a fixed ProtoMember tag that defines its wire position.
 */
using UnityEngine;
using System.Collections.Generic;

using ProtoBuf;
using System;
[ProtoContract]
public class PlayerInfo
{
	#region private fields

	private string id;

	private string password;

	private string name;

	private int money;
	
	private int diamond;
	
	private string roleID;

	/// <summary>
	/// Starts non-null so callers can add entries directly; the setter can replace it.
	/// </summary>
	private Dictionary<string, RolePlayerInfo> dic_allRolesInfo = new Dictionary<string, RolePlayerInfo>();
	
	private string curChannelID;

	private int curRoomId;
	
	private string gameId;
	
	private Dictionary<string, int> dic_allProps = new Dictionary<string, int>();
	
	private GameState mGameState;
	
	private bool isGuest;
	
	private DateTime lastTime;

	private int victoryNum;

	private int failNum;
	#endregion
	
	#region public fields

	/// <summary>
	/// Serialized as its integer value, so reordering members changes the meaning of stored data.
	/// </summary>
	public enum GameState
	{
		None,ChooseRole,Hall,Room,Game
	}
	#endregion

	#region public properties

	/// <summary>
	/// Fields are matched by tag number, not name, so changing a tag breaks data encoded earlier.
	/// </summary>
	[ProtoMember(1)]
	public string Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}

	[ProtoMember(2)]
	public string Password {
		get{ return this.password; }
		set{ this.password = value; }
	}









	[ProtoMember(3)]
	public string Name {
		get{ return this.name; }
		set{ this.name = value; }
	}



	[ProtoMember(4)]
	public int Money {
		get{ return this.money; }
		set{ this.money = value; }
	}
	
	[ProtoMember(5)]
	public int Diamond {
		get{ return this.diamond; }
		set{ this.diamond = value; }
	}
	
	[ProtoMember(6)]
	public string RoleID {
		get{ 
			return this.roleID; 
		}
		set{ 
			this.roleID = value;
		}
	}

	[ProtoMember(7)]
	public Dictionary<string, RolePlayerInfo> Dic_allRolesInfo {
		get {
			return this.dic_allRolesInfo;
		}
		set {
			this.dic_allRolesInfo = value;
		}
	}


	[ProtoMember(8)]
	public string CurChannelID {
		get {
			return this.curChannelID;
		}
		set {
			this.curChannelID = value;
		}
	}
	
	[ProtoMember(9)]
	public int CurRoomId {
		get{ 
			return this.curRoomId; 
		}
		set{ 
			this.curRoomId = value;
		}
	}





	[ProtoMember(10)]
	public string GameId {
		get{ return this.gameId; }
		set{ this.gameId = value; }
	}



	
	[ProtoMember(11)]
	public Dictionary<string, int> Dic_allProps {
		get{ return this.dic_allProps; }
		set{ this.dic_allProps = value; }
	}


	[ProtoMember(12)]
	public GameState MGameState {
		get {
			return this.mGameState;
		}
		set {
			this.mGameState = value;
		}
	}

	[ProtoMember(13)]
	public bool IsGuest {
		get {
			return this.isGuest;
		}
		set {
			this.isGuest = value;
		}
	}
	/// <summary>
	/// Has no ProtoMember, so protobuf-net does not serialize it.
	/// </summary>
	public DateTime LastTime {
		get {
			return this.lastTime;
		}
		set {
			this.lastTime = value;
		}
	}
	

	/// <summary>
	/// Tags continue at 14 because LastTime takes no tag.
	/// </summary>
	[ProtoMember(14)]
	public int VictoryNum {
		get {
			return this.victoryNum;
		}
		set {
			this.victoryNum = value;
		}
	}
	
	[ProtoMember(15)]
	public int FailNum {
		get {
			return this.failNum;
		}
		set {
			this.failNum = value;
		}
	}
	#endregion
}
