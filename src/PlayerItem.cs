/*
 * Represents one room seat. It shows the occupant's name, leader, prepared and AI markers, and
 * loads their character, idle motion, background and pet through shared loaders. Loading is
 * asynchronous: GenerateMyCharacter fires generateCompleteEvent, which places the hidden character
 * and queues its idle motion. The motion's completion event then shows the character and stops the
 * loading animation. The background and pet arrive through their own completion events. The
 * loaders are shared by every seat, so each handler first checks that the result was requested by
 * this item.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerItem : MonoBehaviour
{

    public RolePlayerInfo roleInfo;
    public UISprite sprite_leader;
    public UISprite sprite_prepare;
    public UISprite sprite_ai;
    public UILabel label_name;
    private bool isLeader = false;
    private bool isPrepare = false;
    private bool isAI = false;
    public OperatePlayerController opController;
    public MyGenerateRole myGenerateRole;
    public RoleContainer roleContainer;
    public RoleRotateController roleRotateController;
    public MotionUtils motionUtils;
    public AtlasUtils atlasUtils;
    public UISprite roombg;

    public ObjUtils petUtils;
    public GameObject pet;
    public GameObject currentRole;
    public NGUIAniController loading;
    public bool IsLeader
    {
        get
        {
            return isLeader;
        }
        set
        {
            isLeader = value;
            sprite_leader.gameObject.SetActive(isLeader);
        }
    }

    /// <summary>
    /// The prepared marker is never shown for the leader. That is why IsLeader must be set before
    /// IsPrepare, as initRole and reset do.
    /// </summary>
    public bool IsPrepare
    {
        get
        {
            return isPrepare;
        }
        set
        {
            isPrepare = value;
            sprite_prepare.gameObject.SetActive(!IsLeader && isPrepare);
        }
    }

    public bool IsAI
    {
        get
        {
            return isAI;
        }
        set
        {
            isAI = value;
            sprite_ai.gameObject.SetActive(isAI);
        }
    }

    /// <summary>
    /// Null info or info with no player id clears the seat. The name and flags always refresh, but
    /// the character, background and pet are built only while no character exists. Later changes go
    /// through updateRoleInfo.
    /// </summary>
    public void initRole(RolePlayerInfo roleInfo)
    {
        if (roleInfo == null || string.IsNullOrEmpty(roleInfo.PlayerID))
        {
            reset();
            return;
        }
        this.roleInfo = roleInfo;
        label_name.text = roleInfo.Name;
        IsLeader = roleInfo.IsLeader;
        IsPrepare = roleInfo.IsPrepare;
        IsAI = roleInfo.IsAI;
        if (currentRole != null)
        {
            return;
        }
        // Each handler is removed before being added, so calling initRole again never subscribes
        // it twice.
        myGenerateRole.generateCompleteEvent -= new System.EventHandler(mgr_generateCompleteEvent);
        motionUtils.motion_completeEvent -= motionUtils_motion_completeEvent;
        myGenerateRole.generateCompleteEvent += new System.EventHandler(mgr_generateCompleteEvent);
        motionUtils.motion_completeEvent += motionUtils_motion_completeEvent;
        atlasUtils.completeEvent -= new System.EventHandler<MotionEventArgs>(atlasUtils_completeEvent);
        atlasUtils.completeEvent += new System.EventHandler<MotionEventArgs>(atlasUtils_completeEvent);
        petUtils.completeEvent -= new System.EventHandler<PetEventArgs>(petUtils_completeEvent);
        petUtils.completeEvent += new System.EventHandler<PetEventArgs>(petUtils_completeEvent);
        Dictionary<string, string> dress = Utils.getDress(roleInfo.CurrentDress);
        myGenerateRole.GenerateMyCharacter(roleInfo.RoleID, dress, true);
        loading.showAndBeginAni();
        updatebg();
        updatePet();

    }

    /// <summary>
    /// With no background bundle for the dress, the background is cleared at once. Otherwise the
    /// atlas is queued and applied in atlasUtils_completeEvent.
    /// </summary>
    private void updatebg()
    {
        var bundleName = Utils.getCurBg(roleInfo.CurrentDress, false);
        if (string.IsNullOrEmpty(bundleName))
        {
            initBg(null);
        }
        else
        {
            atlasUtils.setQueueAtlas(new MotionEventArgs() { BundleName = bundleName, Origin = this });
        }
    }

    /// <summary>
    /// Any existing pet is destroyed first, so a cleared pet id leaves no pet behind.
    /// </summary>
    private void updatePet()
    {
        if (pet != null)
        {
            Destroy(pet);
            pet = null;
        }
        var petId = roleInfo.CurrentPet;
        if (string.IsNullOrEmpty(petId))
        {
            return;
        }
        petUtils.setQueueObj(new PetEventArgs() { petId = petId, orign = this });
    }

    /// <summary>
    /// Results requested by another item are skipped. The sender carries the loaded atlas.
    /// </summary>
    private void atlasUtils_completeEvent(object sender, MotionEventArgs e)
    {
        if (!e.Origin.Equals(this))
        {
            return;
        }
        UIAtlas atlas = sender as UIAtlas;
        this.initBg(atlas);
    }

    /// <summary>
    /// Any existing sprite animation is destroyed first. A non-null atlas then gets a fresh looping
    /// animation at 2 frames per second, and a null atlas leaves the background empty.
    /// </summary>
    public void initBg(UIAtlas atlas)
    {
        roombg.atlas = atlas;
        var spriteAnim = roombg.GetComponent<UISpriteAnimation>();
        if (spriteAnim != null)
        {
            Destroy(spriteAnim);
        }
        if (atlas == null)
        {
            return;
        }
        spriteAnim = roombg.gameObject.AddComponent<UISpriteAnimation>();
        spriteAnim.loop = true;
        spriteAnim.framesPerSecond = 2;

    }

    void OnDestroy()
    {
        myGenerateRole.generateCompleteEvent -= new System.EventHandler(mgr_generateCompleteEvent);
        motionUtils.motion_completeEvent -= motionUtils_motion_completeEvent;
        atlasUtils.completeEvent -= new System.EventHandler<MotionEventArgs>(atlasUtils_completeEvent);
        petUtils.completeEvent -= petUtils_completeEvent;
    }

    /// <summary>
    /// The pet is parented to the role container, with its offset and scale taken from the pet's
    /// room settings in its config.
    /// </summary>
    void petUtils_completeEvent(object sender, PetEventArgs e)
    {
        if (!e.orign.Equals(this))
        {
            Debug.Log("!e.orign.Equals(this)  ");
            return;
        }

        GameObject petClone = GameObject.Instantiate(e.obj) as GameObject;
        pet = petClone;
        petClone.transform.parent = roleContainer.transform;
        PetConfigModel petConfig = Utils.getMyPetConfigModel(e.petId);
        petClone.transform.localPosition = new Vector3(petConfig.RoomOffset.X, petConfig.RoomOffset.Y, petConfig.RoomOffset.Z);
        petClone.transform.localEulerAngles = Vector3.zero;
        petClone.transform.localScale = new Vector3(petConfig.RoomScale, petConfig.RoomScale, petConfig.RoomScale);
    }

    /// <summary>
    /// Only the parts that changed reload. For example, a new idle motion with the same dress and
    /// pet re-queues only the motion.
    /// </summary>
    public void updateRoleInfo(string currentDress, string currentIdleMotion, string currentPet)
    {
        if (roleInfo.CurrentDress != currentDress)
        {
            roleInfo.CurrentDress = currentDress;
            Dictionary<string, string> dress = Utils.getDress(roleInfo.CurrentDress);
            myGenerateRole.GenerateMyCharacter(roleInfo.RoleID, dress, true);
            updatebg();
        }

        if (roleInfo.CurrentIdleMotion != currentIdleMotion)
        {
            roleInfo.CurrentIdleMotion = currentIdleMotion;
            addMotion();
        }

        if (roleInfo.CurrentPet != currentPet)
        {
            roleInfo.CurrentPet = currentPet;
            updatePet();
        }
    }

    /// <summary>
    /// The character stays hidden after placement until its idle motion has been applied.
    /// </summary>
    void mgr_generateCompleteEvent(object sender, System.EventArgs e)
    {
        MyGenerateRole mgr = sender as MyGenerateRole;
        currentRole = mgr.character;
        if (currentRole == null || roleInfo.RoleID == null)
        {
            return;
        }

        currentRole.gameObject.SetActive(false);
        positionRole();
        addMotion();
    }

    private bool hasRunTimeController()
    {
        Animator animator = currentRole.GetComponent<Animator>();
        return animator.runtimeAnimatorController != null;
    }

    /// <summary>
    /// The loaded clip replaces the first clip of the current controller through an override
    /// controller, so the character plays it without a new controller asset. This step makes the
    /// character visible and hides the loading animation.
    /// </summary>
    void motionUtils_motion_completeEvent(object sender, MotionEventArgs e)
    {
        if (!e.Origin.Equals(this))
        {
            return;
        }
        if (currentRole == null)
        {
            return;
        }
        Animator animator = currentRole.GetComponent<Animator>();
        AnimationClip clip = sender as AnimationClip;
        AnimatorOverrideController aoc = new AnimatorOverrideController();
        aoc.runtimeAnimatorController = animator.runtimeAnimatorController;
        aoc[aoc.animationClips[0]] = clip;
        animator.runtimeAnimatorController = aoc;
        currentRole.gameObject.SetActive(true);
        loading.hideAndStopAni();
    }

    /// <summary>
    /// The role container's scale dictionary must contain this RoleID, or the lookup throws.
    /// </summary>
    private void positionRole()
    {
        currentRole.transform.parent = roleContainer.transform;
        currentRole.transform.localPosition = Vector3.zero;
        currentRole.transform.localEulerAngles = Vector3.zero;
        currentRole.transform.localScale = roleContainer.getDicScale()[roleInfo.RoleID];
        roleRotateController.setRole(currentRole, roleInfo.RoleID);
    }

    private void addMotion()
    {
        // Before the character is generated there is nothing to animate; mgr_generateCompleteEvent
        // adds the idle motion kept in roleInfo once it is.
        if (currentRole == null)
        {
            return;
        }
        // The base controller is reset here, so the override built in
        // motionUtils_motion_completeEvent always starts from the container's controller.
        Animator animator = currentRole.GetComponent<Animator>();
        animator.applyRootMotion = false;
        animator.runtimeAnimatorController = roleContainer.animatorController;
        string bundleName = Utils.getIdelMotion(roleInfo.CurrentIdleMotion);
        motionUtils.setQueueMotion(new MotionEventArgs() { BundleName = bundleName, RoleId = roleInfo.RoleID, Origin = this });
    }

    /// <summary>
    /// Updates both the marker and the stored info, which isPrepare in the items controller reads.
    /// </summary>
    public void initReadyState(bool isPrepare)
    {
        this.IsPrepare = isPrepare;
        roleInfo.IsPrepare = isPrepare;
    }

    /// <summary>
    /// Replaces the info with an empty RolePlayerInfo, so later PlayerID checks read an empty id
    /// and never hit a null. It also destroys the character and pet and clears the background.
    /// </summary>
    public void reset()
    {
        roleInfo = new RolePlayerInfo();
        loading.gameObject.SetActive(false);
        label_name.text = string.Empty;
        IsLeader = false;
        IsPrepare = false;
        IsAI = false;
        if (currentRole != null)
        {
            Destroy(currentRole);
            currentRole = null;
        }

        if (pet != null)
        {
            Destroy(pet);
            pet = null;
        }

        initBg(null);
    }

    /// <summary>
    /// Clicking the local player's own seat hides the operate panel. Any other seat toggles it for
    /// that player.
    /// </summary>
    void OnClick()
    {
        if (this.roleInfo.PlayerID == GlobalController.rolePlayerInfo.PlayerID)
        {
            opController.hide();
            return;
        }
        opController.operateShowHide(this);
    }

}
