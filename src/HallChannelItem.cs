/*
 * Shows the current channel's name and a six-step busy meter made of stars. Awake sets the name,
 * registers a handler for the channel player-count reply and then sends the request. The handler
 * stores the count in the shared channel config and relights the stars.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using ProtoBuf;
using TcpLabCommon;

public class HallChannelItem : MonoBehaviour {

    public UILabel label_channelName;
    public string brightStarName;
    public string darkStarName;
    public List<UISprite> ls_stars = new List<UISprite>();


    void Awake()
    {
        this.init();
        // The handler is registered before the request is sent, so the reply has a listener when
        // it arrives.
        NetManager.getInstance().registMsg(MSGType.MSGResGetAChannelNum, this.onMSGResGetAChannelNum);
        MSGSend.sendMSGReqGetAChannelNum();
    }

    private void onMSGResGetAChannelNum(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResGetAChannelNum msg = ProtoBuf.Serializer.Deserialize<MSGResGetAChannelNum>(ms);

            GlobalController.channelConfigModel.CurrentPlayerNums = msg.number;
            this.initBusyState();
        }
    }

	// Use this for initialization
	public void init () {
        this.label_channelName.text = GlobalController.channelConfigModel.Name;
	}

    public void initBusyState()
    {
        // busyNum = ceil(current / max * 6). For example, 25 of 100 players gives ceil(1.5) = 2
        // bright stars, and any nonzero count lights at least one. While current does not exceed
        // max, stars from index 6 on stay dark.
        int busyNum = Mathf.CeilToInt(GlobalController.channelConfigModel.CurrentPlayerNums / (float)GlobalController.channelConfigModel.MaxPlayerNums * 6);
        for(int i = 0; i < this.ls_stars.Count; i++)
        {
            if(i < busyNum)
            {
                ls_stars[i].spriteName = this.brightStarName;
            }
            else
            {
                ls_stars[i].spriteName = this.darkStarName;
            }
        }
    }
}
