/*
 * Represents one selectable role entry. init loads its info and shows the active or inactive
 * photo. A click makes it the current item and shows its role, and if the item is active it moves
 * on to channel choice. The two controller properties find their controllers in the parent
 * hierarchy on first use and cache them.
 */
using UnityEngine;

public class RoleItem : MonoBehaviour
{
	public string id;
	public bool isMale;

	public UILabel label_name;
	public UISprite sprite_gou;
	public UISprite sprite_photo;
	public string activePhotoName;
	public string deactivePhotoName;
	 
	
	RoleChannelController roleChannelController;
	public RoleChannelController MRoleChannelController
	{
		get
		{
			if (roleChannelController == null)
			{
				roleChannelController = gameObject.GetComponentInParent<RoleChannelController>();
			}
			return roleChannelController;
		}
	}
	ChooseRoleController chooseRoleController;
	public ChooseRoleController MChooseRoleController
	{
		get
		{
			if (chooseRoleController == null)
			{
				chooseRoleController = gameObject.GetComponentInParent<ChooseRoleController>();
			}
			return chooseRoleController;
		}
	}

	private bool isSelect;
	public bool IsSelect
	{
		get { return isSelect; }
		set
		{
			if (isSelect == value)
				return;
			isSelect = value;
			sprite_gou.gameObject.SetActive(isSelect);
		}
	}

	/// <summary>
	/// Unlike IsSelect, IsActive has no same-value check, so every assignment reapplies the sprite
	/// name.
	/// </summary>
	bool isActive;
	public bool IsActive
	{
		get { return isActive; }
		set
		{
			isActive = value;
			sprite_photo.spriteName = isActive ? activePhotoName : deactivePhotoName;
		}
	}

	public RolePlayerInfo rolePlayerInfo;
	public void init()
	{
		// A preset rolePlayerInfo marks the item active; otherwise base info is fetched by id and
		// the item is inactive.
		if (rolePlayerInfo == null)
		{
			rolePlayerInfo = Utils.getRoleBaseInfoByID(id);
			initRoleInfo();
			IsActive = false;
		}
		else
		{
			IsActive = true;
			initRoleInfo();
		}

	}

	void initRoleInfo()
	{
		label_name.text = rolePlayerInfo.Name;
	}

	void OnClick()
	{
		MChooseRoleController.CurrentRoleItem = this;
		MRoleChannelController.showCurrentRole(rolePlayerInfo);
		if (IsActive)
		{
			MRoleChannelController.chooseChannel();
		}
	}
}
