/*
 * Builds and runs the server selection list. Awake registers the server-count reply handler, picks
 * the current server, and creates one ServerItem per configured server under the grid. It then
 * asks every server for its player count, and each reply updates the matching row's busy sprite.
 * The current selection lives in showServerItem, which the login and register controllers read to
 * know where to connect.
 */
using System.Collections.Generic;
using System.Linq;
using TcpLabCommon;
using System.IO;
using UnityEngine;
using ProtoBuf;
public class ServerItemsController : MonoBehaviour
{
    public UIPanel panel_server;
    public ServerItem serverItemPrefab;
    public UIScrollView scrollview;
    public UIGrid grid;

    public ShowServerItem showServerItem;
    public ServerItem curServerItem;

    public Dictionary<string, ServerItem> dic_allServers = new Dictionary<string, ServerItem>();

    void Awake()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResGetServerNum, onMSGResGetServerNum);
        init();

        initAllCurNum();
    }

    void OnDestroy()
    {
        // Removes the reply handler so later count replies are not routed to this destroyed
        // controller.
        NetManager.getInstance().unRegistMsg(MSGType.MSGResGetServerNum);
    }

    void initAllCurNum()
    {
        foreach (ServerConfigModel serverConfigModel in Flag.serverConfigs.ServerConfigModel)
        {
            MSGSend.sendMSGGetServerNum(serverConfigModel.RemoteUdpServerIp, serverConfigModel.UdpRemotePort);
        }
    }

    void onMSGResGetServerNum(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResGetServerNum msg = ProtoBuf.Serializer.Deserialize<MSGResGetServerNum>(ms);
            // msg.serverId must be one of the configured Ids; the dictionary indexer throws
            // KeyNotFoundException for any other value.
            dic_allServers[msg.serverId].initBusyState(msg.currentNum);
        }
    }

    public void init()
    {
        ServerConfigModel curServerConfigModel;
        if (PlayerPrefs.HasKey(Flag.serverIdFlag))
        {
            // A saved server id that matches no configured server falls back to the last server in
            // the list, just as having no saved id does.
            curServerConfigModel = (from item in Flag.serverConfigs.ServerConfigModel
                                    where item.Id == PlayerPrefs.GetString(Flag.serverIdFlag)
                                    select item).FirstOrDefault() ?? Flag.serverConfigs.ServerConfigModel.LastOrDefault();
        }
        else
        {
            curServerConfigModel = Flag.serverConfigs.ServerConfigModel.LastOrDefault();
        }
        initCurServer(curServerConfigModel);

        foreach (ServerConfigModel serverConfigModel in Flag.serverConfigs.ServerConfigModel)
        {
            ServerItem serverItem = NGUITools.AddChild(grid.gameObject, serverItemPrefab.gameObject).GetComponent<ServerItem>();
            serverItem.init(serverConfigModel);
            dic_allServers[serverConfigModel.Id] = serverItem;
        }
        grid.Reposition();
        scrollview.ResetPosition();
    }

    public void initCurServer(ServerConfigModel serverConfigModel)
    {
        // Updates both the displayed selection and curServerItem, a separate ServerItem that also
        // shows the busy state.
        showServerItem.init(serverConfigModel);
        curServerItem.init(serverConfigModel);
    }

    public void showServerPanel()
    {
        panel_server.gameObject.SetActive(true);
    }

    public void hideServerPanel()
    {
        panel_server.gameObject.SetActive(false);
    }

    public string getCurServerItem()
    {
        // Returns the Id of the selected server; this is the id saved with the player info after a
        // successful login.
        return showServerItem.serverConfigModel.Id;
    }


}
