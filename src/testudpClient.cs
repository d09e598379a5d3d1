using UnityEngine;

/// <summary>
/// Sends a chat line stamped with the current time through the hall channel.
/// </summary>
public class testudpClient : MonoBehaviour {//聊天的时候  默认等于大厅 

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"发送聊天信息"))
        {
            ChatInfo chatInfo = new ChatInfo()
            {
                ChatContent = "hello" + System.DateTime.Now,
                MSendType = ChatInfo.SendType.Send,
                MContentType = ChatInfo.ContentType.Hall
            };
            // The second argument is passed to sendMSGTalk as given.
            MSGSend.sendMSGTalk(chatInfo,0);
        }
    }
}
