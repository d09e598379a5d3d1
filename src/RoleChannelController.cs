/*
 * Switches the screen between role choice and channel choice through the MState property. Setting
 * a new state shows one panel, hides the other and toggles the role button, while assigning the
 * current state again does nothing. On Start it picks channel choice and shows the saved role if
 * the player already has a RoleID, and role choice otherwise. The public methods let UI elements
 * such as RoleItem move between the two states.
 */
using UnityEngine;

public class RoleChannelController : MonoBehaviour
{
	public UIPanel chooseRolePanel;
	public UIPanel chooseChannelPanel;
	public UIButton btn_chooseRole;

	public RoleShowController roleShowController;
    public enum State
    {
        None,
        ChooseChannel,
        ChooseRole
    }
    private State mState = State.None;
    public State MState
    {
        get { return mState; }
        set
        {
            // Because the initial value is None and initRole never assigns None, the first
            // assignment always runs the matching panel switch.
            if (mState == value)
                return;
            mState = value;
            switch (mState)
            {
                case State.None:
                    break;
                case State.ChooseChannel:
                    toChooseChannel();
                    break;
                case State.ChooseRole:
                    toChooseRole();
                    break;
            }
        }
    }
	// Use this for initialization
	void Start () 
	{
		init();
	}

	void init()
	{
		initRole();
	}

	void initRole()
	{
		bool hasInitRole = !string.IsNullOrEmpty(GlobalController.myInfo.RoleID);
		MState = hasInitRole ? State.ChooseChannel : State.ChooseRole;
		if (hasInitRole)
		{
			roleShowController.showRole(GlobalController.myInfo.RoleID);
		}
	}
	
	void toChooseChannel()
	{
		chooseChannelPanel.gameObject.SetActive(true);
		chooseRolePanel.gameObject.SetActive(false);
		btn_chooseRole.gameObject.SetActive(true);
	}
	
	void toChooseRole()
	{
		chooseChannelPanel.gameObject.SetActive(false);
		chooseRolePanel.gameObject.SetActive(true);
		btn_chooseRole.gameObject.SetActive(false);
	}

	public void showCurrentRole(RolePlayerInfo roleInfo)
	{
		roleShowController.showRole(roleInfo);
	}

	public void changeRole()
	{
		MState = State.ChooseRole;
	}
	
	public void chooseChannel()
	{
		MState = State.ChooseChannel;
	}
}
