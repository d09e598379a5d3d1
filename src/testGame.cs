/*
 * Drives a test lobby against the server through NetManager. The public methods build request
 * messages from MSGManager and send them, while handlers registered in Start deserialize the
 * protobuf replies from a MemoryStream. Successful replies store the player, room or game info,
 * and a begin-game reply loads the map's scene. Status text goes into txt.
 */
using UnityEngine;
using TcpLabCommon;
using ProtoBuf;
using System.IO;

public class testGame : MonoBehaviour {

	public UILabel label_des;
	public UIInput input_name;
	private string txt;
	public Room roomInfo;
	public void connect()
	{
		if (NetManager.getInstance().connect())
		{
			txt = "连接成功";

		}
	}

	public void login()
	{
		var msg = MSGManager.getInstance().getMsgByType(MSGType.MSGReqLogin) as MSGReqLogin;
		msg.userName = input_name.value;
		msg.password = "234";
		NetManager.getInstance().SendObject(msg, MSGType.MSGReqLogin);
	}

	public void createRoom()
	{
		var msg = MSGManager.getInstance().getMsgByType(MSGType.MSGReqCreateRoom) as MSGReqCreateRoom;
		// The owner ID is the same input value sent as userName at login, so it matches the
		// logged-in name while the field is unchanged.
		msg.roomInfo = 
			new Room()
			{
				MapId = 1,
				MGameMode =Room.GameMode.survival,
				Name = "testroom",
				Password = string.Empty,
				RoomOwnerID = input_name.value,
			};
		NetManager.getInstance().SendObject(msg, MSGType.MSGReqCreateRoom);
	}
	public void joinRoom()
	{
		var msg = MSGManager.getInstance().getMsgByType(MSGType.MSGReqJoinRoom) as MSGReqJoinRoom;
		// The room ID is fixed at 1.
		msg.roomID = 1;
		NetManager.getInstance().SendObject(msg, MSGType.MSGReqJoinRoom);
	}

	public void beginGame()
	{
		var msg = MSGManager.getInstance().getMsgByType(MSGType.MSGReqBeginGame) as MSGReqBeginGame;
		NetManager.getInstance().SendObject(msg, MSGType.MSGReqBeginGame);
	}


	void Start () {
		// A fresh GUID gives each client a distinct default user name.
		input_name.value = System.Guid.NewGuid().ToString();
		// Each response type is routed to its own handler, which receives the payload as an object
		// holding a MemoryStream.
		NetManager.getInstance().registMsg(MSGType.MSGResCreateRoom, onMSGResCreateRoom);
		NetManager.getInstance().registMsg(MSGType.MSGResJoinRoom, onMSGResJoinRoom);
		NetManager.getInstance().registMsg(MSGType.MSGResLogin, onMSGResLogin);
		NetManager.getInstance().registMsg(MSGType.MSGRefreshRoom, onMSGRefreshRoom);
		NetManager.getInstance().registMsg(MSGType.MSGResBeginGame, onMSGResBeginGame);
	}

	void onMSGResBeginGame(object obj)
	{
		// The using block disposes the stream once the reply is read.
		using (MemoryStream m = obj as MemoryStream)
		{
			var temp = Serializer.Deserialize<MSGResBeginGame>(m);
			if (temp.msgFlag == "SUCCESS")
			{
				txt = "开启游戏成功";
				// Set before LoadLevel, which replaces this scene.
				GlobalController.gameInfo = temp.gameInfo;
				var sceneName  = Utils.getSceneNameByMapID(temp.gameInfo.MapID);
				Application.LoadLevel(sceneName);			
			}
			
		}	
	}

	void onMSGResLogin(object obj)
	{
		using (MemoryStream m = obj as MemoryStream)
		{
			MSGResLogin temp = Serializer.Deserialize<MSGResLogin>(m);
			if (temp.msgFlag == "SUCCESS")
			{
				GlobalController.myInfo = temp.myInfo;
				Debug.Log("登录成功");
				txt = "登录成功";
			}
		}	
	}

	void onMSGResCreateRoom(object obj)
	{
		Debug.Log("onMSGResCreateRoom");
		txt = "onMSGResCreateRoom";
		using (MemoryStream m = (MemoryStream)obj)
		{
			MSGResCreateRoom temp = Serializer.Deserialize<MSGResCreateRoom>(m);
			if (temp.msgFlag == "SUCCESS")
			{
				txt = "创建房间成功";
				this.roomInfo = temp.roomInfo;
			}
			else
			{
				// On failure, the server's flag text is shown instead.
				txt = temp.msgFlag;
				Debug.Log(temp.roomInfo.Id + " " + temp.roomInfo.MapId + "  " + temp.roomInfo.Name);
			}
		}	
	}

	void onMSGResJoinRoom(object obj)
	{
		using (MemoryStream m = (MemoryStream)obj)
		{
			MSGResJoinRoom temp = Serializer.Deserialize<MSGResJoinRoom>(m);
			if (temp.msgFlag == "SUCCESS")
			{
				//加入房间成功
				txt = "加入房间成功";
				this.roomInfo = temp.roomInfo;
			}	
		}		
	}

	void onMSGRefreshRoom(object obj)
	{
		Debug.Log("onMSGRefreshRoom");
		txt = "刷新房间成功";
		using (MemoryStream m = (MemoryStream)obj)
		{
			MSGRefreshRoom temp = Serializer.Deserialize<MSGRefreshRoom>(m);
			// A refresh replaces roomInfo without checking msgFlag.
			this.roomInfo = temp.room;		
		}				
	}
	// Update is called once per frame
	void Update () {
	
	}


	public void testEnterGame()
	{
		// Loads map1 directly, with no server round trip.
		Application.LoadLevel("map1");
	}
}
