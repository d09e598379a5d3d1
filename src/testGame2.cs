using UnityEngine;
using TcpLabCommon;
using ProtoBuf;
using System.IO;

public class testGame2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NetManager.getInstance().registMsg(MSGType.MSGOrder, onMSGOrder);
	}

	/// <summary>
	/// Deserializes the order and disposes the stream, keeping no state.
	/// </summary>
	void onMSGOrder(object obj)
	{
		using (MemoryStream m = obj as MemoryStream)
		{
			var temp = Serializer.Deserialize<MSGOrder>(m);
		}	
		
	}

	// Update is called once per frame
	void Update () {
	
	}
}
