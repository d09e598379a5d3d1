/*
 * Builds one ChannelItem per configured channel under an NGUI grid, asks the server for channel
 * player counts, and handles entering the hall. Awake registers three message handlers, creates
 * the items, then sends the count request. enterHall checks that a role is chosen and no request
 * is pending, remembers the clicked item and sends the enter request. The reply either stores the
 * channel and role globally and loads the hall scene, or refreshes that item's busy state.
 * Merchandise updates replace the global dress, motion and sound lists and the role record.
 */
using TcpLabCommon;
using UnityEngine;
using System.Collections.Generic;

public class ChannelItemsController : MonoBehaviour
{
    public ChannelItem prefab;
    public List<ChannelItem> ls_channelItems = new List<ChannelItem>();
    public UIGrid grid;

    private ChannelState mChannelState;
    public ChannelState MChannelState
    {
        get { return mChannelState; }
        set { mChannelState = value; }
    }

    public RoleShowController roleShowController;

    void Awake()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResEnterHall, onMSGResEnterHall);
        NetManager.getInstance().registMsg(MSGType.MSGUpdateMerchandisePass, onMSGUpdateMerchandisePass);
        NetManager.getInstance().registMsg(MSGType.MSGResGetAllChannelNum, onMSGResGetAllChannelNum);
        init();
        MSGSend.sendMSGReqGetAllChannelNum();
    }

    void onMSGResGetAllChannelNum(object obj)
    {
        using (System.IO.MemoryStream fs = obj as System.IO.MemoryStream)
        {
            var msg = ProtoBuf.Serializer.Deserialize<MSGResGetAllChannelNum>(fs);
            var channelConfigs = Utils.channelConfigs;
            // Item i is taken to match config entry i, which holds because init added items in the
            // same order; dic_channelCap must hold every configured Id.
            for (int i = 0; i != channelConfigs.ChannelConfigModel.Length; ++i)
            {
                channelConfigs.ChannelConfigModel[i].CurrentPlayerNums = msg.dic_channelCap[channelConfigs.ChannelConfigModel[i].Id];
                ls_channelItems[i].initBusyState();
            }
        }
    }

    void onMSGResEnterHall(object obj)
    {
        // The state leaves Requesting on both outcomes, so enterHall can send again after a
        // refusal.
        MChannelState = ChannelState.Complete;
        using (System.IO.MemoryStream fs = obj as System.IO.MemoryStream)
        {
            var msg = ProtoBuf.Serializer.Deserialize<MSGResEnterHall>(fs);
            if (msg.msgFlag == "SUCCESS")
            {
                // currentChannelItem is the item enterHall saved before sending the request.
                GlobalController.channelConfigModel = currentChannelItem.channelConfigModel;
                GlobalController.rolePlayerInfo = GlobalController.myInfo.Dic_allRolesInfo[msg.roleId];
                GlobalController.myInfo.RoleID = msg.roleId;
                Utils.asyncToLevel(Flag.HallSceneName);
                // Cleared first so a null or empty server notice leaves no earlier text behind.
                GlobalController.notice = string.Empty;
                
                if (!string.IsNullOrEmpty(msg.notice))
                {
                    GlobalController.notice = msg.notice;
                }
            }
            else
            {
                // Any flag other than "SUCCESS" only refreshes the chosen item with the server's
                // current player count.
                updateChannel(msg.currentPlayerNum);
                
            }
        }
    }

    void onMSGUpdateMerchandisePass(object obj)
    {
        using (System.IO.MemoryStream fs = obj as System.IO.MemoryStream)
        {
            var msg = ProtoBuf.Serializer.Deserialize<MSGUpdateMerchandisePass>(fs);
            GlobalController.ls_dress = msg.ls_dresses;
            GlobalController.ls_motions = msg.ls_motion;
            GlobalController.ls_sounds = msg.ls_sound;
            // The indexer replaces the stored record for this role ID, or adds it when the ID is
            // absent.
            GlobalController.myInfo.Dic_allRolesInfo[msg.updateRole.RoleID] = msg.updateRole;
            GlobalController.rolePlayerInfo = msg.updateRole;
        }
    }

    void updateChannel(int currentPlayerNum)
    {
        currentChannelItem.initBusyState(currentPlayerNum);
    }

    void init()
    {
        var channelConfigs = Utils.channelConfigs;
        for (int i = 0; i != channelConfigs.ChannelConfigModel.Length; ++i)
        {
            var channel = NGUITools.AddChild(grid.gameObject, prefab.gameObject).GetComponent<ChannelItem>();
            channel.init(channelConfigs.ChannelConfigModel[i]);
            ls_channelItems.Add(channel); 
        }

        // Layout runs once after all children are added; the grid needs a UIScrollView ancestor,
        // which is then scrolled back to its start.
        grid.Reposition();
        grid.GetComponentInParent<UIScrollView>().ResetPosition();

    }

    public enum ChannelState
    {
        None,
        Requesting,
        Complete,
    }
    ChannelItem currentChannelItem;
    public void enterHall(ChannelItem channelItem) 
    {
        // Refuses when no role is shown or the shown role is not one of the account's roles.
        if (roleShowController.rolePlayerInfo == null || !GlobalController.myInfo.Dic_allRolesInfo.ContainsKey(roleShowController.rolePlayerInfo.RoleID))
        {
            MyUIToolTip.Show(Flag.pleaseCreateRole);
            return;
        }
        // Keeps at most one enter request in flight.
        if (MChannelState == ChannelState.Requesting) return;

        currentChannelItem = channelItem;

        MChannelState = ChannelState.Requesting;
        MSGSend.sendMSGReqEnterHall(channelItem.channelConfigModel.Id, roleShowController.rolePlayerInfo.RoleID, roleShowController.rolePlayerInfo.Name, false);
    }
}
