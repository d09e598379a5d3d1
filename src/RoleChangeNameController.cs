/*
 * Handles renaming with a one-use change-name prop. The panel opens only if the prop is owned, and
 * the input is checked before the request is sent. The server reply registered in Awake shows a
 * tooltip and, on success, applies the new name and consumes one prop.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;

public class RoleChangeNameController : MonoBehaviour
{

    public UIPanel panel_changeName;
    public UIInput innput_name;
    public MyPropCardsController myPropCardsController;
    void Awake()
    {
        NetManager.getInstance().registMsg(TcpLabCommon.MSGType.MSGResChangeName, onMSGResChangeName);
    }

    private void onMSGResChangeName(object obj)
    {
        // The reply stream is read with protobuf-net and disposed afterwards. Only the flag
        // SUCCESS counts as success; any other flag is shown as the tooltip text.
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResChangeName msgRes = Serializer.Deserialize<MSGResChangeName>(ms);
            if (msgRes.msgFlag == "SUCCESS")
            {
                MyUIToolTip.Show(Flag.changeNameSuccess);
                GlobalController.instance.changeName(msgRes.newName);
                Utils.removeAProp("changeName");
                myPropCardsController.removeItem("changeName", 1);
            }
            else
            {
                MyUIToolTip.Show(msgRes.msgFlag);
            }
        }
    }

    public void hideChangeNamePanel()
    {
        panel_changeName.gameObject.SetActive(false);
    }
    public void showChangeNamePanel()
    {
        if (!GlobalController.myInfo.Dic_allProps.ContainsKey("changeName"))
        {
            MyUIToolTip.Show(Flag.notHasChangeNamePurchase);
            return;
        }
        panel_changeName.gameObject.SetActive(true);
    }

    /// <summary>
    /// The check runs on the raw input but the trimmed name is sent. The panel closes before the
    /// server replies.
    /// </summary>
    public void changeName()
    {
        if (!Utils.isMatchName(innput_name.value))
        {
            MyUIToolTip.Show(Flag.nameIsWrong);
            return;
        }
        hideChangeNamePanel();
        MSGSend.sendMSGReqChangeName(innput_name.value.Trim());
    }
}
