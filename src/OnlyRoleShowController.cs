/*
 * Shows one role inside a UI container. The showRole overloads pick a RolePlayerInfo, unload the
 * previous role's elements and ask MyGenerateRole to build the figure with its dress. They also
 * start a loading animation. On generateCompleteEvent the figure goes to the UI layer, is parented
 * and scaled under RoleContainer, handed to the rotate controller, and kept hidden while its
 * motion clip is queued on MotionUtils. The motion callback swaps that clip into an
 * AnimatorOverrideController, hides the loading animation and activates the figure.
 */
using UnityEngine;


using System.Collections.Generic;


public class OnlyRoleShowController : MonoBehaviour 
{



	public GameObject currentRole;

	public RoleRotateController roleRotateController;

	public RoleContainer roleContainer;

	public RolePlayerInfo rolePlayerInfo;

    public NGUIAniController loading;

    public MyGenerateRole myGenerateRole;

    public MotionUtils motionUtils;

    public bool initshowWalk;

    public bool initshowIdle;

    public string motionName;

    /// <summary>
    /// Last clip applied; getCurClip returns null until a motion has loaded.
    /// </summary>
    AnimationClip myClip;

    void Awake()
    {
        
        // If both flags are set, the second call only replaces motionName with the idle motion
        // because the role id matches, so the idle clip is the one queued later.
        if (initshowWalk)
        {
            string anim = Utils.getWalkMotion(GlobalController.rolePlayerInfo.CurrentWalkMotion);
            showRole(GlobalController.rolePlayerInfo, anim);
        }
        if (initshowIdle)
        {
            string anim = Utils.getIdelMotion(GlobalController.rolePlayerInfo.CurrentIdleMotion);
            showRole(GlobalController.rolePlayerInfo, anim);
        }
        // MyGenerateRole builds in its Update, which runs after Awake, so subscribing here still
        // catches the first completion.
        myGenerateRole.generateCompleteEvent += new System.EventHandler(mgr_generateCompleteEvent);

        motionUtils.motion_completeEvent += new MotionUtils.MotionDel(motionUtils_motion_completeEvent);
    }

    void motionUtils_motion_completeEvent(object sender, MotionEventArgs e)
    {
        // MotionUtils serves several requesters, so only results addressed to this instance are
        // applied.
        if (!e.Origin.Equals(this))
        {
            return;
        }
        var animator = currentRole.GetComponent<Animator>();
        myClip = sender as AnimationClip;
        // Only the first clip of the current controller is overridden; if that controller is
        // already an override, the new one wraps it.
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
        overrideController[overrideController.animationClips[0]] = myClip;
        animator.runtimeAnimatorController = overrideController;
        loading.hideAndStopAni();
        currentRole.SetActive(true);
    }

    public AnimationClip getCurClip()
    {
        return myClip;
    }

    void OnDestroy()
    {
        myGenerateRole.generateCompleteEvent-=new System.EventHandler(mgr_generateCompleteEvent);

        motionUtils.motion_completeEvent -= new MotionUtils.MotionDel(motionUtils_motion_completeEvent);
    }

    void mgr_generateCompleteEvent(object sender, System.EventArgs e)
    {
        MyGenerateRole mgr = sender as MyGenerateRole;
        this.currentRole = mgr.character;
        // The figure is kept hidden here and shown only when its motion clip has been applied.
        currentRole.layer = LayerMask.NameToLayer("UI");
        currentRole.SetActive(false);
        positionRole();
        addMotion();
    }

	void positionRole()
	{
		currentRole.transform.parent = roleContainer.transform;
		currentRole.transform.localPosition = Vector3.zero;
		currentRole.transform.localEulerAngles = Vector3.zero;
		// The scale comes from a table keyed by role id, so every role shown needs an entry there.
		currentRole.transform.localScale =roleContainer.getDicScale()[rolePlayerInfo.RoleID];
        roleRotateController.setRole(currentRole, rolePlayerInfo.RoleID);

	}

    /// <summary>
    /// The container's base controller is reset before queueing, so the override is built on it;
    /// root motion is off to keep the figure in place.
    /// </summary>
    void addMotion()
    {
        Animator animator = currentRole.GetComponent<Animator>();
        animator.applyRootMotion = false;
        animator.runtimeAnimatorController = roleContainer.animatorController;
        motionUtils.setQueueMotion(new MotionEventArgs()
        {
            RoleId = rolePlayerInfo.RoleID,
            BundleName = motionName,
            Origin = this
        });
    }

    /// <summary>
    /// Unlike the private overload, this keeps the current controller, so the override is built on
    /// whatever is installed.
    /// </summary>
    public void addMotion(string motionName) { 
        this.motionName=motionName;
        motionUtils.setQueueMotion(new MotionEventArgs()
        {
            RoleId = rolePlayerInfo.RoleID,
            BundleName = motionName,
            Origin = this
        });
    }

	public void showRole(string id )
	{
		if (rolePlayerInfo != null && rolePlayerInfo.RoleID == id)
		{
			return;
		}

        // The id must already be in Dic_allRolesInfo.
        rolePlayerInfo=GlobalController.myInfo.Dic_allRolesInfo[id];
		showRole();
	}

    /// <summary>
    /// Destroys the shown figure and asks for a new one with destroyLast set, so no earlier figure
    /// survives.
    /// </summary>
    void showRole()
    {
        if (currentRole != null)
        {
            GameObject.Destroy(currentRole);
            currentRole=null;
        }

        Dictionary<string, string> pairs = Utils.getDress(rolePlayerInfo.CurrentDress);

        myGenerateRole.GenerateMyCharacter(rolePlayerInfo.RoleID,pairs,true);

        RoleConfigModel rcm=Utils.getRoleConfigModel(rolePlayerInfo.RoleID);

        loading.showAndBeginAni();
    }

    /// <summary>
    /// Clearing rolePlayerInfo lets a later showRole with the same id rebuild instead of returning
    /// early.
    /// </summary>
    public void destoyCurRole()
    {
        if (currentRole != null)
        {
            GameObject.Destroy(currentRole.gameObject);
        }
        rolePlayerInfo = null;
    }

    public void showRole(RolePlayerInfo rolePlayerInfo,string motionName )
    {
        // motionName is updated even when the same role causes an early return.
        this.motionName=motionName;
        if (this.rolePlayerInfo != null && this.rolePlayerInfo.RoleID == rolePlayerInfo.RoleID)
        {
            return;
        }
        // Before switching, the current elements are unloaded and unused assets freed; the first
        // show skips this.
        if (this.rolePlayerInfo != null)
        {
            Dictionary<string, CharacterElement> dic_CurElements = myGenerateRole.getCurrentElements();
            foreach (KeyValuePair<string,CharacterElement> pair in dic_CurElements)
            {
                pair.Value.unload();
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        this.rolePlayerInfo = rolePlayerInfo;
        showRole();
    }

    public void updateRole(RolePlayerInfo rolePlayerInfo)
    {
        this.rolePlayerInfo = rolePlayerInfo;
    }

    /// <summary>
    /// Prefers the player's owned role info and falls back to base info for roles not owned.
    /// </summary>
    void showRole(int index)
    {
        string roleID = Utils.roleConfigs.RoleConfigModels[index].RoleID;
        RolePlayerInfo info = null;
        if (GlobalController.myInfo.Dic_allRolesInfo.ContainsKey(roleID))
        {
            info = GlobalController.myInfo.Dic_allRolesInfo[roleID];
        }
        else
        {
            info = Utils.getRoleBaseInfoByID(roleID);
        }
        showRole(info,motionName);

    }





}
