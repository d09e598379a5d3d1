/*
 * Drives the panel that turns a guest into a registered account. Awake registers the
 * binding-response handler and, unless the rating panel takes the slot, may open the binding
 * panel. binding() trims and checks the three inputs, locks the button and fields, then sends the
 * request. onMSGResBinding either stores the credentials and clears guest status, or shows the
 * server's flag and unlocks the controls for another try.
 */
using UnityEngine;
using TcpLabCommon;
using System.IO;
using ProtoBuf;


public class BindingAccountController : MonoBehaviour
{
    public UIPanel panel_bing;
    public UIInput input_account;
    public UIInput input_password;
    public UIInput input_confirmpassword;
    public UIButton btn_binding;  
    public RatingController ratingController;
    void Awake()
    {       
        // Registered in Awake so the handler is in place before binding() can send a request.
        NetManager.getInstance().registMsg(MSGType.MSGResBinding, onMSGResBinding);
        // When the rating panel is shown, the binding panel is not offered on this start.
        if (!ratingController.showRatingPanel())
        {
            showBindingPanel();
        }
    }

    void onMSGResBinding(object obj)
    {
        // The payload is treated as a MemoryStream; the using block disposes it after
        // deserialization.
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResBinding msg = ProtoBuf.Serializer.Deserialize<MSGResBinding>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                hideBindingPanel();
                // Reads the inputs again; they still hold the trimmed values that were sent,
                // because binding() locked them.
                Utils.setPlayerInfo(input_account.value, input_password.value);
                GlobalController.myInfo.IsGuest = false;
                MyUIToolTip.Show(Flag.bindingSuccess);
            }
            else
            {
                MyUIToolTip.Show(msg.msgFlag);
                // Undoes the locking done in binding() so the user can correct the input and
                // retry.
                btn_binding.isEnabled = true;
                input_account.enabled = true;
                input_password.enabled = true;
                input_confirmpassword.enabled = true;
            }
        }     
    }

    void showBindingPanel()
    {
        int loginNum = PlayerPrefs.GetInt(Flag.loginNumFlag);
        // Only guests see the panel, and only when the stored login count is a multiple of
        // loginNumShowBind; with 3, counts 0, 3, 6 show it, and a missing key reads as 0.
        if (GlobalController.myInfo.IsGuest && loginNum % Flag.loginNumShowBind == 0)
        {
            panel_bing.gameObject.SetActive(true);
        }      
    }

    public void hideBindingPanel()
    {
        panel_bing.gameObject.SetActive(false);
    }

    public void binding()
    {
        // Trimmed values are written back so the checks, the comparison and the request all use
        // the same text.
        input_account.value = input_account.value.Trim();
        input_password.value = input_password.value.Trim();
        input_confirmpassword.value = input_confirmpassword.value.Trim();
        // Checks stop at the first failure, so only one tooltip appears.
        if (!Utils.isMatchAccount(input_account.value))
        {
            MyUIToolTip.Show(Flag.accountNotAllow);
            return;
        }
        else if (!Utils.isMatchPassword(input_password.value))
        {
            MyUIToolTip.Show(Flag.passwordNotAllow);
            return;
        }
        else if (input_password.value != input_confirmpassword.value)
        {
            MyUIToolTip.Show(Flag.passwordNotEqual);
            return;
        }
        // Locked until the response arrives, which keeps the values stable for the success
        // handler.
        btn_binding.isEnabled = false;
        input_account.enabled = false;
        input_password.enabled = false;
        input_confirmpassword.enabled = false;
        MSGSend.sendMSGReqBinding(input_account.value, input_password.value);
    }

}
