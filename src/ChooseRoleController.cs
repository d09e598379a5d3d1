/*
 * Fills the predefined RoleItem slots with the account's role records by matching id, initializes
 * every slot, and tracks the selected slot. Selecting a slot deselects the previous one and shows
 * the name sprite and create button only when the new slot is not active.
 */
using TcpLabCommon;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ChooseRoleController : MonoBehaviour
{
    public List<RoleItem> ls_roles = new List<RoleItem>();

    RoleItem currentRoleItem;

    public UISprite sprite_name;
    public UIButton btn_createRole;

    public RoleItem CurrentRoleItem
    {
        get { return currentRoleItem; }
        set 
        {
            if (currentRoleItem != null)
            {
                currentRoleItem.IsSelect = false;
            }
            currentRoleItem = value; 
            currentRoleItem.IsSelect = true;
            sprite_name.gameObject.SetActive(!currentRoleItem.IsActive);
            btn_createRole.gameObject.SetActive(!currentRoleItem.IsActive);
        }
    }

    void Awake()
    {
        init();
    }

    public RoleItem getCurrentRoleByID(string id)
    {
        return this.ls_roles.Where(item => item.id == id).FirstOrDefault();
    }

    public void init()
    {
        foreach (var rolesInfo in GlobalController.myInfo.Dic_allRolesInfo)
        {
            // Each account role key is expected to match the id of one slot.
            var role = this.ls_roles.Where(item => item.id == rolesInfo.Key).FirstOrDefault();
            role.rolePlayerInfo = rolesInfo.Value;
        }
        // Runs after all records are assigned, so slots without a record are initialized too.
        foreach (var role in ls_roles)
        {
            role.init();
        }
    }
}
