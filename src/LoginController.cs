/*
 * Drives the account login panel. init fills the account label from saved PlayerPrefs or shows the
 * new-user placeholder. login connects to the server chosen in ServerItemsController and sends a
 * login request, and onMSGResLogin handles the reply. RegistController also passes credentials in
 * through initAccountPWD before calling login. While a request is pending, the login and register
 * buttons stay disabled; every failure path re-enables them and clears
 * registController.watingresponse.
 */
using System;
using System.IO;
using ProtoBuf;
using StarkFramework.Helper;
using TcpLabCommon;
using UnityEngine;
public class LoginController : MonoBehaviour
{
    public UIPanel registPanel;
    public UIPanel loginPanel;
    public UILabel label_account;
    public UISprite sprite_account;
    public UIButton btn_login;
    public UIButton btn_regLogin;
    public UIButton btn_regReg;
    public UIButton btn_regQuickReg;

    public RegistController registController;
    public ServerItemsController serverItemsController;

    private string password;
    private string account;
    private string serverId;

    void Start()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResLogin, onMSGResLogin);
        init();
    }

    public void init()
    {
        if (PlayerPrefs.HasKey(Flag.accountFlag))
        {
            label_account.text = PlayerPrefs.GetString(Flag.accountFlag);
            account = label_account.text;
            password = PlayerPrefs.GetString(Flag.passwordFlag);
            serverId = PlayerPrefs.GetString(Flag.serverIdFlag);
        }
        else//注册
        {
            label_account.text = Flag.registNewUser;
        }
    }

    public void initAccountPWD(string account, string password)
    {
        this.account = account;
        this.password = password;
        label_account.text = account;
    }

    void showPanel(UIPanel panel)
    {
        panel.gameObject.SetActive(true);
    }
    void hidePanel(UIPanel panel)
    {
        panel.gameObject.SetActive(false);
    }

    public void showRegistPanel()
    {
        showPanel(registPanel);
        hidePanel(loginPanel);
    }

    public void login()
    {
        // An empty label or the new-user placeholder means no account is known yet, so the
        // register panel opens instead of a request being sent.
        if (string.IsNullOrEmpty(label_account.text) || label_account.text == Flag.registNewUser)
        {
            showRegistPanel();
            return;
        }
        btn_login.isEnabled = false;
        btn_regLogin.isEnabled = false;
        btn_regReg.isEnabled = false;
        btn_regQuickReg.isEnabled = false;
        // The server shown in ShowServerItem decides where to connect.
        ServerConfigModel serverConfigModel = serverItemsController.showServerItem.serverConfigModel;
        if (NetManager.getInstance().beginConnect(serverConfigModel.RemoteTcpServerIp, serverConfigModel.RemoteUdpServerIp, serverConfigModel.RemoteServerPort, serverConfigModel.UdpRemotePort))
        {
            MSGSend.sendMSGReqLogin(label_account.text.Trim(), password);
        }
        else
        {
            GlobalController.instance.msgBoxUtils.show(null, null, Flag.connetToServerFail);
            btn_login.isEnabled = true;
            btn_regLogin.isEnabled = true;
            btn_regReg.isEnabled = true;
            btn_regQuickReg.isEnabled = true;
            registController.watingresponse = false;
        }
    }
    void onMSGResLogin(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResLogin msg = ProtoBuf.Serializer.Deserialize<MSGResLogin>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                // On success, the account, password and current server id are saved through
                // Utils.setPlayerInfo, and then the role selection scene is loaded asynchronously.
                GlobalController.myInfo = msg.myInfo;
                Utils.setPlayerInfo(account, password, serverItemsController.getCurServerItem());
                Utils.asyncToLevel(Flag.chooseRoleSceneName);
            }
            else
            {
                // Any other msgFlag is shown as a tooltip, and the form is unlocked so the player
                // can try again.
                MyUIToolTip.Show (msg.msgFlag);

                btn_login.isEnabled = true;
                btn_regLogin.isEnabled = true;
                btn_regReg.isEnabled = true;
                btn_regQuickReg.isEnabled = true;
                registController.watingresponse = false;
            }
        }
    }
}
