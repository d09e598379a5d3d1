/*
 * Provides a debug GUI for the networking layer. Its buttons connect, send plain text, send a
 * protobuf create-room request, and build a request from its type through MSGManager. Start
 * registers a handler that deserialises create-room responses and logs the room's id, map and
 * name.
 */
using System.IO;
using ProtoBuf;
using TcpLabCommon;
using UnityEngine;

public class TestClient : MonoBehaviour
{
	private void Start()
	{
		NetManager.getInstance().registMsg(MSGType.MSGResCreateRoom, onMSGResCreateRoom);
	}

	private void onMSGResCreateRoom(object obj)
	{
		// The handler expects the payload as a MemoryStream, and using disposes the stream after
		// deserialising.
		using (MemoryStream memoryStream = obj as MemoryStream)
		{
			MSGResCreateRoom msg = Serializer.Deserialize<MSGResCreateRoom>(memoryStream);
			Debug.Log(msg.roomInfo.Id + " " + msg.roomInfo.MapId + "  " + msg.roomInfo.Name);
		}
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(0f, 0f, 100f, 100f), "连接"))
		{
			NetManager.getInstance().connect();
		}
		if (GUI.Button(new Rect(0f, 100f, 100f, 100f), "测试发送数据"))
		{
			NetManager.getInstance().SendText("测试发送数据");
		}
		if (GUI.Button(new Rect(0f, 200f, 100f, 100f), "测试发送proto数据"))
		{
			// The request carries fixed sample room values and is sent with its type so the
			// receiver can choose a decoder.
			MSGReqCreateRoom obj = new MSGReqCreateRoom
			{
				roomInfo = new Room
				{
					Name = "大家来玩吧",
					Password = "12345",
					MapId = 1,
					MGameMode = Room.GameMode.survival
				}
			};
			NetManager.getInstance().SendObject(obj, MSGType.MSGReqCreateRoom);
		}
		if (GUI.Button(new Rect(0f, 300f, 100f, 100f), "测试反射生成实例"))
		{
			MSGReqCreateRoom msg = MSGManager.getInstance().getMsgByType(MSGType.MSGReqCreateRoom) as MSGReqCreateRoom;
		}
	}
}
