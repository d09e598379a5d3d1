/*
 * Runs the role selection screen, showing the player's last role or the first configured one, and
 * the name field only for new players. enterHall checks the name for new players, disables its
 * button and sends the enter-hall request. onMSGResEnterHall, registered in Start, re-enables the
 * button and reads the protobuf reply. On success it records the role and channel in
 * GlobalController and loads the hall scene.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using TcpLabCommon;

	public class NewChooseRoleController : MonoBehaviour 
	{
	
		/// <summary>
		/// Decided once in init; chooses between the typed name and the stored one.
		/// </summary>
		bool newPlayer;

        /// <summary>
        /// The sent name is kept so it can be stored once the server accepts it.
        /// </summary>
        string newPlayerName;

        public UIInput input_changeName;

        public RoleShowController roleShowController;

        public UIButton btn_enterhall;

	    void Start ()
        {
            NetManager.getInstance().registMsg(MSGType.MSGResEnterHall, onMSGResEnterHall);

            init();
	    }


        void init()
        {
            newPlayer = Utils.isNewPlayer();
            input_changeName.gameObject.SetActive(newPlayer);
            bool hasLastRole = !string.IsNullOrEmpty(GlobalController.myInfo.RoleID);
            if (hasLastRole)
            {
                // Ends as the position of the last role in RoleConfigModels, so for ids a, b, c
                // with last role b it is 1; if the id is not found it equals the array length.
                int index = 0;
                for (int i = 0; i < Utils.roleConfigs.RoleConfigModels.Length; i++)
                {
                    if (Utils.roleConfigs.RoleConfigModels[i].RoleID != GlobalController.myInfo.RoleID)
                    {
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }
                roleShowController.index = index;

                roleShowController.showRole(GlobalController.myInfo.RoleID);
            }
            else
            {
                // Without a previous role, the first configured role is shown from its base info.
                string roleID = Utils.roleConfigs.RoleConfigModels[0].RoleID;
                RolePlayerInfo info = Utils.getRoleBaseInfoByID(roleID);
                roleShowController.showRole(info);
            }
        }
	
		public void enterHall()
		{
            if (newPlayer)
            {
                // The checks run in order: empty, then isMatchName, then isNameCorrect, with the
                // last two sharing one tooltip.
                if (string.IsNullOrEmpty(input_changeName.value))
                {
                    MyUIToolTip.Show(Flag.pleaseSetName);
                    return;
                }
                if (!Utils.isMatchName(input_changeName.value))
                {
                    MyUIToolTip.Show(Flag.nameIsWrong);
                    return;
                }
                if (!Utils.isNameCorrect(input_changeName.value))
                {
                    MyUIToolTip.Show(Flag.nameIsWrong);
                    return;
                }
            }
			string name = newPlayer ? input_changeName.value : GlobalController.myInfo.Name;
            // The button stays disabled until any reply arrives, success or not, which blocks
            // duplicate requests.
            btn_enterhall.isEnabled = false;
            MSGSend.sendMSGReqEnterHall(Utils.channelConfigs.ChannelConfigModel[0].Id, roleShowController.rolePlayerInfo.RoleID,name,newPlayer);

            newPlayerName = name;
			  
		}

        void onMSGResEnterHall(object obj)
        {
            btn_enterhall.isEnabled = true;
            // The using block disposes the stream after deserialization.
            using (MemoryStream ms = obj as MemoryStream)
            {
                MSGResEnterHall msg = Serializer.Deserialize<MSGResEnterHall>(ms);
                if (msg.msgFlag == "SUCCESS")
                {
                    // Adds base info for a role the player did not own yet, so the lookup two
                    // lines down finds it.
                    if (!GlobalController.myInfo.Dic_allRolesInfo.ContainsKey(msg.roleId))
                    {
                        GlobalController.myInfo.Dic_allRolesInfo[msg.roleId] = Utils.getRoleBaseInfoByID(msg.roleId);
                    }

                    // Uses the same first channel entry that enterHall sent.
                    GlobalController.channelConfigModel = Utils.channelConfigs.ChannelConfigModel[0];
                    GlobalController.rolePlayerInfo = GlobalController.myInfo.Dic_allRolesInfo[msg.roleId];
                    GlobalController.myInfo.RoleID = msg.roleId;

                    if (newPlayer)
                    {
                        GlobalController.myInfo.Name = newPlayerName;
                    }
                    Utils.asyncToLevel(Flag.HallSceneName);
                }

            }
        }
	}
