/*
 * Handles naming and creating a role on the role-selection screen. randomName and createRole both
 * require a role chosen in chooseRoleController. createRole validates the name, disables the
 * create button and sends the request. onMSGResCreateRole re-enables the button and, on success,
 * activates the role, fills its info, stores it in the global role dictionary, refreshes the
 * display and moves the channel controller to channel choosing.
 */
using UnityEngine;
using TcpLabCommon;
using System.IO;
using ProtoBuf;


public class ChangeNameController : MonoBehaviour
{

    public UIInput innput_name;
    public ChooseRoleController chooseRoleController;
    public RandomNameController randomNameController;
    public RoleShowController roleShowController;
    public RoleChannelController roleChannelController;
    public UIButton btn_createRole;
    public void randomName()
    {
        if (chooseRoleController.CurrentRoleItem == null)
        {
            MyUIToolTip.Show(Flag.pleaseChooseRole);
            return;
        }
        // The chosen role's isMale value is passed to the name generator.
        innput_name.value = randomNameController.getRandomName(chooseRoleController.CurrentRoleItem.isMale);
    }

    void Start()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResCreateRole, onMSGResCreateRole);
    }

    void onMSGResCreateRole(object obj)
    {
        // Re-enabled before parsing, so the button unlocks on success and failure alike.
        btn_createRole.isEnabled = true;
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResCreateRole msg = ProtoBuf.Serializer.Deserialize<MSGResCreateRole>(ms);
            if (msg.msgFlag == "SUCCESS")
            {
                // Uses the roleId returned by the server, not the current selection.
                RoleItem roleItem = chooseRoleController.getCurrentRoleByID(msg.roleId);
                roleItem.IsActive = true;
                roleItem.rolePlayerInfo.Name = msg.name;
                roleItem.rolePlayerInfo.PlayerID = GlobalController.myInfo.Id;
                // Indexer assignment adds or replaces this roleId's entry.
                GlobalController.myInfo.Dic_allRolesInfo[msg.roleId] = roleItem.rolePlayerInfo;
                roleShowController.updateRole(GlobalController.myInfo.Dic_allRolesInfo[msg.roleId]);
                // Switching state comes last, after the role display is updated.
                roleChannelController.MState = RoleChannelController.State.ChooseChannel;
            }
            else
            {
                MyUIToolTip.Show(msg.msgFlag);
            }
        }
    }

    public void createRole()
    {
        if (chooseRoleController.CurrentRoleItem == null)
        {
            MyUIToolTip.Show(Flag.pleaseChooseRole);
            return;
        }
        if (!Utils.isMatchName(innput_name.value))
        {
            MyUIToolTip.Show(Flag.nameIsWrong);
            return;
        }
        // Stays disabled until the response handler re-enables it, blocking repeated requests.
        btn_createRole.isEnabled = false;
        MSGSend.sendMSGReqCreateRole(chooseRoleController.CurrentRoleItem.id, innput_name.value);
    }

}
