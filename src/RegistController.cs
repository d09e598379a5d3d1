/*
 * Runs the register/login form. On Awake, whether an account was saved chooses Login or Register
 * mode, and the MRegisterMode setter reshapes the form for that mode. regist validates and sends a
 * registration, quickRegist sends one with random credentials, and login sends a login request
 * itself. A successful registration is handed to LoginController, which logs in and handles the
 * reply. watingresponse marks a request in flight: it blocks hideRegist, and connectFail or a
 * failed reply clears it and unlocks the buttons.
 */
using System;
using System.IO;
using ProtoBuf;
using StarkFramework.Helper;
using TcpLabCommon;
using UnityEngine;
public class RegistController : MonoBehaviour
{
    public enum RegisterMode
    {
        None,
        Register,
        Login,
    }

    public UIPanel panel_login;
    public UIPanel panel_regist;
    public UILabel label_title;
    public UIWidget confirmPassword;

    public UIInput input_account;
    public UIInput input_password;
    public UIInput input_confirmPassword;

    public UIButton btn_regist;
    public UIButton btn_quiceRegist;
    public UIButton btn_login;

    public ServerItemsController serverItemsController;
    public LoginController loginController;

    public bool watingresponse = false;

    private RegisterMode mRegisterMode;

    public RegisterMode MRegisterMode
    {
        get
        {
            return mRegisterMode;
        }

        // Setting the mode immediately updates the title, the confirm-password row, and which of
        // the quick-register and login buttons is visible; None changes nothing.
        set
        {
            mRegisterMode = value;
            switch (mRegisterMode)
            {
                case RegisterMode.None:
                    break;
                case RegisterMode.Register:
                    toRegist();
                    break;
                case RegisterMode.Login:
                    toLogin();
                    break;
            }
        }
    }

    private bool hasRegisterBefore;
    void Awake()
    {
        showRegistOrLogin();
    }
    void Start()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResRegist, onMSGResRegist);
    }

    void toRegist()
    {
        label_title.text = Flag.registerTitle;
        confirmPassword.gameObject.SetActive(true);
        // In both modes, quick register appears only when no account was saved, and the login
        // button only when one was.
        btn_quiceRegist.gameObject.SetActive(!hasRegisterBefore);
        btn_login.gameObject.SetActive(hasRegisterBefore);
    }

    void toLogin()
    {
        label_title.text = Flag.loginTitle;
        confirmPassword.gameObject.SetActive(false);
        btn_quiceRegist.gameObject.SetActive(!hasRegisterBefore);
        btn_login.gameObject.SetActive(hasRegisterBefore);
    }

    public void showRegistOrLogin()
    {
        // hasRegisterBefore must be set before MRegisterMode, because toRegist and toLogin read
        // it.
        hasRegisterBefore = PlayerPrefs.HasKey(Flag.accountFlag);
        if (hasRegisterBefore)
        {
            input_account.value = PlayerPrefs.GetString(Flag.accountFlag);
            input_password.value = PlayerPrefs.GetString(Flag.passwordFlag);
            MRegisterMode = RegisterMode.Login;
        }
        else
        {
			MRegisterMode = RegisterMode.Register;
        }
    }

    void onMSGResRegist(object obj)
    {
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResRegist msg = ProtoBuf.Serializer.Deserialize<MSGResRegist>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                Debug.Log(msg.msgFlag);
                // The typed credentials go to LoginController first, so its login sends them and
                // its reply handler saves them.
                loginController.initAccountPWD(input_account.value, input_password.value);
                loginController.login();
            }
            else
            {
                btn_regist.isEnabled = true;
                btn_quiceRegist.isEnabled = true;
                btn_login.isEnabled = true;
                watingresponse = false;
                MyUIToolTip.Show (msg.msgFlag);
            }
        }
    }

    public void hideRegist()
    {
        // Closing is refused while a request is waiting for its reply.
        if (watingresponse)
        {
            return;
        }
        panel_login.gameObject.SetActive(true);
        panel_regist.gameObject.SetActive(false);
    }

    //注册并登陆
	public void regist()
    {

        // In Login mode the first press only switches the form to Register mode; a second press
        // submits.
        if (MRegisterMode == RegisterMode.Login)
        {
            MRegisterMode = RegisterMode.Register;
        }else
        {
			// Inputs are trimmed and written back before validation, so the values checked are the
			// values sent.
			input_account.value = input_account.value.Trim();
			input_password.value = input_password.value.Trim();
			string confPassword = input_confirmPassword.value.Trim();

			if (!Utils.isMatchAccount(input_account.value))
			{
				MyUIToolTip.Show(Flag.accountNotAllow);
				return;
			}
			if (!Utils.isMatchPassword(input_password.value))
			{
				MyUIToolTip.Show(Flag.passwordNotAllow);
				return;
			}
			// The confirmation is compared against the already trimmed password.
			if (input_password.value != confPassword)
			{
				MyUIToolTip.Show(Flag.passwordNotEqual);
				return;
			}
			ServerConfigModel serverConfigModel = serverItemsController.showServerItem.serverConfigModel;
			btn_regist.isEnabled = false;
			btn_quiceRegist.isEnabled = false;
			btn_login.isEnabled = false;
			// Buttons are locked and watingresponse is set before connecting; connectFail undoes
			// both.
			watingresponse = true;
			if (NetManager.getInstance().beginConnect(serverConfigModel.RemoteTcpServerIp, serverConfigModel.RemoteUdpServerIp, serverConfigModel.RemoteServerPort, serverConfigModel.UdpRemotePort))
			{
                MSGSend.sendMSGReqRegist(serverConfigModel.RemoteUdpServerIp, serverConfigModel.UdpRemotePort, input_account.value, input_password.value ,false);
			}
			else
			{
				connectFail();
			}
        }
    }

	public void login()
    {
		// Unlike regist, login validates the inputs without trimming them.
		if (!Utils.isMatchAccount(input_account.value))
        {
			MyUIToolTip.Show(Flag.accountNotAllow);
            return;
        }
        if (!Utils.isMatchPassword(input_password.value))
        {
			MyUIToolTip.Show(Flag.passwordNotAllow);
            return;
        }
		btn_regist.isEnabled = false;
		btn_quiceRegist.isEnabled = false;
		btn_login.isEnabled = false;
		watingresponse = true;
		ServerConfigModel serverConfigModel = serverItemsController.showServerItem.serverConfigModel;
		if (NetManager.getInstance().beginConnect(serverConfigModel.RemoteTcpServerIp, serverConfigModel.RemoteUdpServerIp, serverConfigModel.RemoteServerPort, serverConfigModel.UdpRemotePort))
		{
			// Credentials reach LoginController before the request is sent, because its
			// onMSGResLogin handler saves its own account and password fields on success.
			loginController.initAccountPWD(input_account.value, input_password.value);
			MSGSend.sendMSGReqLogin(input_account.value, input_password.value);
		}else{
			connectFail();
		}
    }

	//连接服务器失败: 提示, 可再试
	void connectFail()
	{
		GlobalController.instance.msgBoxUtils.show(null, null, Flag.connetToServerFail);
		btn_regist.isEnabled = true;
		btn_quiceRegist.isEnabled = true;
		btn_login.isEnabled = true;
		watingresponse = false;
	}

	public void quickRegist()
    {
        // Account and password are each four random characters followed by six random digits,
        // generated independently.
        input_account.value = RandomHelper.GenerateRandomChars(4) + RandomHelper.GenerateRandomNumber(6);
        input_password.value = RandomHelper.GenerateRandomChars(4) + RandomHelper.GenerateRandomNumber(6);
        input_account.value = input_account.value;
        input_password.value = input_password.value;
        // The confirmation is filled in so it matches the password if regist is pressed later.
        input_confirmPassword.value = input_password.value;
        ServerConfigModel serverConfigModel = serverItemsController.showServerItem.serverConfigModel;
        btn_regist.isEnabled = false;
        btn_quiceRegist.isEnabled = false;
        btn_login.isEnabled = false;
        watingresponse = true;
        if (NetManager.getInstance().beginConnect(serverConfigModel.RemoteTcpServerIp, serverConfigModel.RemoteUdpServerIp, serverConfigModel.RemoteServerPort, serverConfigModel.UdpRemotePort))
        {
            // This request differs from the one in regist only in passing true as the last
            // argument.
            MSGSend.sendMSGReqRegist(serverConfigModel.RemoteUdpServerIp, serverConfigModel.UdpRemotePort, input_account.value, input_password.value,true);
        }
        else
        {
            connectFail();
        }
    }

    /// <summary>
    /// Inspector context-menu entry that deletes the saved account, password and server id; the
    /// next Awake then opens in Register mode.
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
