/*
 * Handles login with a single button. On first use it registers an account whose name and password
 * are the same new GUID, then logs in with it; later runs log in with the credentials saved in
 * PlayerPrefs. After a successful login, new players go to role selection, while others ask the
 * server to enter the hall on the first channel. The enter-hall reply sets the global role and
 * channel before the hall scene loads. The three reply handlers are registered in Start and chain
 * these steps; every failure shows the message and re-enables btn_login.
 */
using System;
using ProtoBuf;
using StarkFramework.Helper;
using TcpLabCommon;
using System.IO;
using UnityEngine;



public class NewLoginController : MonoBehaviour
{

    public UIButton btn_login;
    public ServerItemsController serverItemsController;

    private string account = string.Empty;
    private string password = string.Empty;
    void Start()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResRegist, onMSGResRegist);
        NetManager.getInstance().registMsg(MSGType.MSGResLogin, onMSGResLogin);
        NetManager.getInstance().registMsg(MSGType.MSGResEnterHall, onMSGResEnterHall);
    }
    void onMSGResRegist(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResRegist msg = ProtoBuf.Serializer.Deserialize<MSGResRegist>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                GameDebug.Log(msg.msgFlag);
                // A successful registration continues straight into login with the same generated
                // credentials, connecting again through mLogin.
                mLogin();
            }
            else
            {
                MyUIToolTip.Show (msg.msgFlag);
                btn_login.isEnabled = true;
            }
        }
    }

    public void login()
    {
        // The button stays disabled across the whole register, login and enter-hall chain, and
        // only a failure re-enables it.
        btn_login.isEnabled = false;
        ServerConfigModel serverConfigModel = serverItemsController.showServerItem.serverConfigModel;
        //假如没有账号密码注册一个
        if (!PlayerPrefs.HasKey(Flag.accountFlag))
        {
            // No saved account means a first run, so one GUID serves as both account and password.
            // The final true argument to sendMSGReqRegist matches what
            // RegistController.quickRegist passes.
            account = Guid.NewGuid().ToString();
            password = account;
            if (NetManager.getInstance().beginConnect(serverConfigModel.RemoteTcpServerIp, serverConfigModel.RemoteUdpServerIp, serverConfigModel.RemoteServerPort, serverConfigModel.UdpRemotePort))
            {
                MSGSend.sendMSGReqRegist(serverConfigModel.RemoteUdpServerIp, serverConfigModel.UdpRemotePort, account, password, true);
            }
            else
            {
                GlobalController.instance.msgBoxUtils.show(null, null, Flag.connetToServerFail);
                btn_login.isEnabled = true;
            }
        }//登录
        else
        {
            account = PlayerPrefs.GetString(Flag.accountFlag);
            password = PlayerPrefs.GetString(Flag.passwordFlag);
            mLogin();
        }
    }

    void mLogin()
    {
        ServerConfigModel serverConfigModel = serverItemsController.showServerItem.serverConfigModel;
        if (NetManager.getInstance().beginConnect(serverConfigModel.RemoteTcpServerIp, serverConfigModel.RemoteUdpServerIp, serverConfigModel.RemoteServerPort, serverConfigModel.UdpRemotePort))
        {
            MSGSend.sendMSGReqLogin(account, password);
        }
        else
        {
            GlobalController.instance.msgBoxUtils.show(null, null, Flag.connetToServerFail);
            btn_login.isEnabled = true;
        }
    }
    void onMSGResLogin(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResLogin msg = ProtoBuf.Serializer.Deserialize<MSGResLogin>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                GlobalController.myInfo = msg.myInfo;
                Utils.setPlayerInfo(account, password, serverItemsController.getCurServerItem());

                // Utils.isNewPlayer decides whether this account still needs a role. Otherwise the
                // player enters the hall directly with the current RoleID and Name.
                bool isNewPlayer = Utils.isNewPlayer();
                if (isNewPlayer)
                {
                    Utils.asyncToLevel(Flag.chooseRoleSceneName);
                }
                else
                {
                    // Channel index 0 here must agree with the channel stored in
                    // onMSGResEnterHall.
                    MSGSend.sendMSGReqEnterHall(Utils.channelConfigs.ChannelConfigModel[0].Id, GlobalController.myInfo.RoleID, GlobalController.myInfo.Name,false);
                }
            }
            else
            {
                MyUIToolTip.Show (msg.msgFlag);
                btn_login.isEnabled = true;
            }
        }
    }
    void onMSGResEnterHall(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResEnterHall msg = ProtoBuf.Serializer.Deserialize<MSGResEnterHall>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                // A role missing from Dic_allRolesInfo is filled in from
                // Utils.getRoleBaseInfoByID, so the lookup just below always finds an entry.
                if (!GlobalController.myInfo.Dic_allRolesInfo.ContainsKey(msg.roleId))
                {
                    GlobalController.myInfo.Dic_allRolesInfo[msg.roleId] = Utils.getRoleBaseInfoByID(msg.roleId);
                }
                GlobalController.channelConfigModel = Utils.channelConfigs.ChannelConfigModel[0];
                GlobalController.rolePlayerInfo = GlobalController.myInfo.Dic_allRolesInfo[msg.roleId];

                GlobalController.myInfo.RoleID = msg.roleId;
                Utils.asyncToLevel(Flag.HallSceneName);
            }
            else
            {
                MyUIToolTip.Show (msg.msgFlag);
                btn_login.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Inspector context-menu entry that deletes the saved account, password and server id, so the
    /// next login registers a fresh GUID account.
    /// </summary>
    [ContextMenu("清除账号信息")]
    public void clearAccount()
    {
        if (PlayerPrefs.HasKey(Flag.accountFlag))
        {
            PlayerPrefs.DeleteKey(Flag.accountFlag);
            PlayerPrefs.DeleteKey(Flag.passwordFlag);
            PlayerPrefs.DeleteKey(Flag.serverIdFlag);
        }
    }
}
