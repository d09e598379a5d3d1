/*
 * Drives a shop preview of the player's role: init clears the previous state, generates the
 * character from the worn dress, and queues loads for the background, pet and idle motion through
 * helper utilities. Those utilities answer through events subscribed in OnEnable, and each handler
 * drops events whose origin is not this controller before applying the loaded atlas, clip, sound
 * or pet. preview sends a merchandise config by its type to the dress, motion, sound or pet path,
 * but only while the shown player is the user. Previewed items are collected so saveDresses can
 * add the unowned pieces being worn to the cart.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class PreviewController : MonoBehaviour {
    //当前角色
    public GameObject myRole;
    //当前宠物
    public GameObject pet;
    //用来生成角色
    public MyGenerateRole mgRole;
    //当前背景
    public string curBg;
    //当前宠物
    public string curPet;
    //播放动画管理器
    public MotionUtils motionUtils;
    //播放声音管理
    public SoundUtils soundUtils;
    //设置背景时管理器
    public AtlasUtils atlasUtils;
    //设置对象管理器
    public ObjUtils petUtils;
    //背景图
    public UISprite roombg;
    //角色旋转组件
    public RoleRotateController roleRotateController;
    //角色装载容器
    public RoleContainer roleContainer;
    //当前预览的服装
    public DressConfigModel currentPreDcm;
    //当前预览的动作
    public MotionConfigModel currentPreMcm;
    //当前预览的音效
    public SoundConfigModel currentPreScm;
    //当前预览的特效
    public SoundConfigModel currentPreEffect;
    //暂时没用上
    public SoundConfigModel currentEffect;
    //个人角色基本信息：等级和名字
    public PlayerInfoItem playerInfoItem;
    /// <summary>
    /// Shown when init starts and hidden only when a non-dress motion clip has been applied to the
    /// role.
    /// </summary>
    public NGUIAniController loading;
    //角色类型
    private RolePlayerInfo rolePlayerInfo;
    //声音播放器
    private AudioSource audiosource;
    //是否是预览
    public bool isPreview;
    //当前所有预览过的对象
    public List<MerchandiseItem> ls_preitems = new List<MerchandiseItem>();
    /// <summary>
    /// Looks up the AudioSource on the same GameObject on first use and caches it; later reads
    /// reuse the cached reference.
    /// </summary>
    public AudioSource MAudiosource {
        get {
            if (audiosource == null) {
                audiosource = GetComponent<AudioSource>();
            }
            return audiosource;
        }
    }
    #region 注册事件
    /// <summary>
    /// Each handler is removed before it is added, so enabling the object again does not register
    /// it twice and every completion is handled once; OnDestroy detaches the same six handlers.
    /// </summary>
    void OnEnable() {
        mgRole.generateCompleteEvent -= mgr_generateCompleteEvent;
        motionUtils.motion_completeEvent -= motionUtils_motion_completeEvent;
        mgRole.changeElementCompleteEvent -= mgRole_changeElementCompleteEvent;
        mgRole.changeElementCompleteEvent += mgRole_changeElementCompleteEvent;
        soundUtils.sound_completeEvent -= soundUtils_sound_completeEvent;
        mgRole.generateCompleteEvent += mgr_generateCompleteEvent;
        motionUtils.motion_completeEvent += motionUtils_motion_completeEvent;
        soundUtils.sound_completeEvent += soundUtils_sound_completeEvent;
        atlasUtils.completeEvent -= atlasUtils_completeEvent;
        atlasUtils.completeEvent += atlasUtils_completeEvent;
        petUtils.completeEvent -= petUtils_completeEvent;
        petUtils.completeEvent += petUtils_completeEvent;
    }

    void atlasUtils_completeEvent(object sender, MotionEventArgs e) {
        if (!e.Origin.Equals(this)) return;
        UIAtlas atlas = sender as UIAtlas;
        initBg(atlas);
    }

    /// <summary>
    /// A null atlas clears the background, sets curBg to null and leaves no animation; otherwise
    /// the old animation is destroyed first so only one runs, the sprite starts at the atlas's
    /// first entry, and a new looping animation cycles at 3 frames per second. The atlas needs at
    /// least one sprite.
    /// </summary>
    public void initBg(UIAtlas atlas) {
        roombg.atlas = atlas;
        curBg = atlas == null ? null : atlas.name;
        Debug.Log("curBg    " + curBg);
        UISpriteAnimation uisa = roombg.GetComponent<UISpriteAnimation>();
        if (uisa != null) {
            Destroy(uisa);
        }
        if (atlas == null) return;
        roombg.spriteName = atlas.spriteList[0].name;
        uisa = roombg.gameObject.AddComponent<UISpriteAnimation>();
        uisa.loop = true;
        uisa.framesPerSecond = 3;
    }

    void OnDestroy() {
        mgRole.generateCompleteEvent -= mgr_generateCompleteEvent;
        mgRole.changeElementCompleteEvent -= mgRole_changeElementCompleteEvent;
        motionUtils.motion_completeEvent -= motionUtils_motion_completeEvent;
        soundUtils.sound_completeEvent -= soundUtils_sound_completeEvent;
        atlasUtils.completeEvent -= atlasUtils_completeEvent;
        petUtils.completeEvent -= petUtils_completeEvent;
    }

    /// <summary>
    /// Re-applies the face after any element change, choosing the face from the role id and the
    /// current face-category entry; the current config must hold that key or the dictionary lookup
    /// throws.
    /// </summary>
    void mgRole_changeElementCompleteEvent(object sender, System.EventArgs e) {
        Dictionary<string, string> dic = mgRole.getCurrentConfig();
        string faceName = Utils.getMFace(rolePlayerInfo.RoleID, dic[Flag.faceCategory]);
        Utils.addMFace(myRole, faceName);
    }

    void motionUtils_motion_completeEvent(object sender, MotionEventArgs e) {
        if (!e.Origin.Equals(this)) return;
        AnimationClip ac = sender as AnimationClip;

        // Dress clips go onto a legacy Animation component, and the role is turned off and on
        // again after the clip is set.
        if (e.IsDress) {
            Animation anim = myRole.gameObject.AddComponent<Animation>();
            anim.clip = ac;
            myRole.gameObject.SetActive(false);
            myRole.gameObject.SetActive(true);
        } else {
            // Other clips replace only the first clip of the current controller through an
            // override controller; the role, hidden since generation, is then shown and the
            // loading animation stopped, so the idle motion queued by addMotion is what first
            // reveals the role.
            Animator ani = myRole.GetComponent<Animator>();
            AnimatorOverrideController overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = ani.runtimeAnimatorController;
            overrideController[overrideController.animationClips[0]] = ac;
            ani.runtimeAnimatorController = overrideController;
            myRole.gameObject.SetActive(true);
            loading.hideAndStopAni();
        }
    }

    void soundUtils_sound_completeEvent(object sender, MotionEventArgs e) {
        if (!e.Origin.Equals(this)) return;
        AudioClip ac = sender as AudioClip;
        // Stops whatever the source is playing so a new preview sound does not overlap the
        // previous one.
        MAudiosource.Stop();
        MAudiosource.PlayOneShot(ac);
    }

    #endregion
    #region 初始化
    /// <summary>
    /// Keeps the new character hidden until its first motion arrives, then places it and queues
    /// that motion.
    /// </summary>
    void mgr_generateCompleteEvent(object sender, System.EventArgs e) {
        MyGenerateRole mgr = sender as MyGenerateRole;
        myRole = mgr.character;
        myRole.gameObject.SetActive(false);
        positionRole();
        addMotion();
    }
    /// <summary>
    /// Instantiates the loaded pet under the role container and places and scales it from the pet's
    /// shop offset and shop scale, recording it as the current pet.
    /// </summary>
    void petUtils_completeEvent(object sender, PetEventArgs e) {
        if (!e.orign.Equals(this)) return;
        GameObject go = Instantiate(e.obj) as GameObject;
        pet = go;
        curPet = e.petId;
        go.transform.parent = roleContainer.transform;
        PetConfigModel pcm = Utils.getMyPetConfigModel(e.petId);
        go.transform.localPosition = new Vector3(pcm.ShopOffset.X, pcm.ShopOffset.Y, pcm.ShopOffset.Z);
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = new Vector3(pcm.ShopScale, pcm.ShopScale, pcm.ShopScale);
    }
    //把角色先放在viewport中间
    void positionRole() {
        myRole.transform.parent = roleContainer.transform;
        myRole.transform.localPosition = Vector3.zero;
        myRole.transform.localEulerAngles = Vector3.zero;
        // The scale is looked up by role id, so every role id must have an entry in the
        // container's scale table.
        myRole.transform.localScale = roleContainer.getDicScale()[rolePlayerInfo.RoleID];
        roleRotateController.setRole(myRole, rolePlayerInfo.RoleID);
    }
    void addMotion() {
        Animator anim = myRole.GetComponent<Animator>();
        // Root motion is turned off so playing clips do not move the role away from the container
        // origin.
        anim.applyRootMotion = false;
        anim.runtimeAnimatorController = roleContainer.animatorController;
        //加载互动中配置
        string currIdleMotion = Utils.getIdelMotion(rolePlayerInfo.CurrentIdleMotion);
        //加载环境动作
        motionUtils.setQueueMotion(new MotionEventArgs { RoleId = rolePlayerInfo.RoleID, BundleName = currIdleMotion, Origin = this });
    }
    public Dictionary<string, string> getCurrentConfig() {
        return mgRole.getCurrentConfig();
    }
    //初始化游戏中必须资源
    public void init(RolePlayerInfo rolePlayerInfo) {
        // Order matters: the loading animation starts, preview state is cleared, the old role, pet
        // and background are removed, and only then are the new role, background and pet
        // requested, so nothing from the previous player stays on screen.
        loading.showAndBeginAni();
        this.rolePlayerInfo = rolePlayerInfo;
        ls_preitems.Clear();
        MAudiosource.Stop();
        currentPreDcm = null;
        currentPreMcm = null;
        currentPreScm = null;
        currentPreEffect = null;
        if (myRole != null) Destroy(myRole.gameObject);
        removePet();
        initBg(null);
        //加载角色服装等配置文件
        Dictionary<string, string> dic = Utils.getDress(rolePlayerInfo.CurrentDress);
        mgRole.GenerateMyCharacter(rolePlayerInfo.RoleID, dic, true);
        updatebg();
        initPet(rolePlayerInfo.CurrentPet);
    }
    void initPet(string pet) {
        curPet = pet;
        // An empty pet id records no pet and queues nothing.
        if (string.IsNullOrEmpty(curPet)) return;
        petUtils.setQueueObj(new PetEventArgs { petId = curPet, orign = this });
    }
    void updatebg() {
        // The background comes from the worn dress; when there is none the background is cleared
        // instead of loaded.
        string bg = Utils.getCurBg(rolePlayerInfo.CurrentDress, true);
        if (string.IsNullOrEmpty(bg)) {
            initBg(null);
        } else {
            atlasUtils.setQueueAtlas(new MotionEventArgs { BundleName = bg, Origin = this });
        }
    }
    #endregion
    #region 预览
    //预览服装
    public void ChangeMyElement(string catagory, string elementName) {
        mgRole.ChangeMyElement(catagory, elementName);
    }
    public void addPreMerchandise(MerchandiseItem merItem) {
        // Items already in the list are not added again, so each previewed item is kept once.
        if (!ls_preitems.Contains(merItem)) {
            ls_preitems.Add(merItem);
        }
    }
    void previewDress(MerchaniseConfigModel mcm) {
        currentPreDcm = mcm as DressConfigModel;
        string dn = mcm.Id;
        // The category is the id text before the first underscore; for example an id "hair_05"
        // gives the category "hair".
        string cat = dn.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
        if (cat == Flag.backgroundCategory) {
            // Previewing the background already shown falls back to the worn dress's background,
            // so a second preview of the same one switches it back.
            if (dn == curBg) {
                dn = Utils.getCurBg(rolePlayerInfo.CurrentDress, true);
            }
            if (string.IsNullOrEmpty(dn)) {
                initBg(null);
            } else {
                atlasUtils.setQueueAtlas(new MotionEventArgs { BundleName = dn, Origin = this });
            }
            return;
        }
        //若不包含间隔符则是一般
        if (!dn.Contains("^")) {
            Dictionary<string, string> dic_cp = mgRole.getCurrentConfig();
            Dictionary<string, string> dic_ncp = new Dictionary<string, string>();
            // When the id is already in the current config, the replacement items from the worn
            // dress are merged in, and current pieces that overlap them are dropped.
            if (dic_cp.ContainsValue(dn)) {//衣服
                Dictionary<string, string> dic = GameConfig.getReplaceItems(dn, Utils.getDress(rolePlayerInfo.CurrentDress));
                foreach (KeyValuePair<string, string> item in dic_cp) {
                    // Current pieces that overlap any replacement entry, by key or value text,
                    // are left out, so the replacement items take their places.
                    if (dic.Any(item2 => item.Value.Contains(item2.Key) || item2.Value.Contains(item.Key))) {
                        continue;
                    }
                    dic_ncp[item.Key] = item.Value;

                }
                foreach (KeyValuePair<string, string> item in dic) {
                    dic_ncp[item.Key] = item.Value;
                }
            } else {//基础衣服基础配件
                // Otherwise every current piece whose value contains the category, or whose key
                // appears in the id, is dropped before the new piece is set. For example
                // {"hair":"hair_02","top":"top_01"} previewing "hair_05" becomes
                // {"top":"top_01","hair":"hair_05"}.
                foreach (KeyValuePair<string, string> item in dic_cp) {
                    if (item.Value.Contains(cat) || dn.Contains(item.Key)) {
                        continue;
                    }
                    dic_ncp[item.Key] = item.Value;
                }

                dic_ncp[cat] = dn;
            }


            // The merged config is passed through Utils.getDress and the whole role is rebuilt
            // from the result.
            Dictionary<string, string> dic_neww = Utils.getDress(dic_ncp);
            mgRole.ChangeMyTotalElement(rolePlayerInfo.RoleID, dic_neww);
            return;
        }
        // Ids containing '^' are applied alone, as a config with only their own category entry.
        Dictionary<string, string> dic_new = new Dictionary<string, string>();
        dic_new[cat] = dn;
        mgRole.ChangeMyTotalElement(rolePlayerInfo.RoleID, dic_new);

    }

    void previewMotion(MerchaniseConfigModel mcm) {
        currentPreMcm = mcm as MotionConfigModel;
        // The clip arrives later in the motion handler, which applies it through the override
        // controller.
        motionUtils.setQueueMotion(new MotionEventArgs { RoleId = rolePlayerInfo.RoleID, BundleName = mcm.Id, Origin = this });
    }
    public bool isMySelf() {
        return playerInfoItem.isMyself();
    }
    //初始化为自己的模型
    public bool resetMyself() {
        // When another player is shown, this switches back to the user and returns false, so the
        // caller stops and that preview is not applied.
        bool b = isMySelf();
        if (!b)
            playerInfoItem.initMyself();
        return b;
    }

    public void preview(MerchaniseConfigModel mcm, bool misPreview) {
        // The flag and button state are set before the user check, so they change even when the
        // preview is stopped.
        isPreview = misPreview;
        playerInfoItem.showBtn(isPreview);
        if (!resetMyself()) return;
        if (mcm is DressConfigModel) {
            previewDress(mcm);
        } else if (mcm is MotionConfigModel) {
            previewMotion(mcm);
        } else if (mcm is SoundConfigModel) {
            previewSound(mcm);
        } else if (mcm is PetConfigModel) {
            previewPet(mcm);
        }
    }


    //反复预览音效
    public void previewSoundAgain() {
        // Replays the last sound recorded by previewSound.
        previewSound(currentPreScm);
    }
    //反复预览动作
    public void previewMotionAgain() {
        previewMotion(currentPreMcm);
    }
    //预览宠物，再次预览同一宠物则移除
    void previewPet(MerchaniseConfigModel mcm) {
        PetConfigModel pcm = mcm as PetConfigModel;
        // With no pet the new one is loaded; previewing the current pet again removes it; a
        // different pet replaces the current one.
        if (string.IsNullOrEmpty(curPet)) {
            petUtils.setQueueObj(new PetEventArgs { petId = pcm.Id, orign = this });
        } else if (curPet == pcm.Id) {
            removePet();
        } else {
            removePet();
            petUtils.setQueueObj(new PetEventArgs { petId = pcm.Id, orign = this });
        }
    }
    //把预览过的未拥有服装加入购物车
    public void saveDresses() {
        // A worn piece counts as unowned when the dress string is empty or does not contain the
        // piece's id. Only items previewed since the last init can be added, and the tooltip shows
        // once if at least one was added.
        Dictionary<string, string> preDcm = mgRole.getCurrentConfig();
        bool b = false;
        foreach (var item in preDcm) {
            if (string.IsNullOrEmpty(rolePlayerInfo.CurrentDress) || !rolePlayerInfo.CurrentDress.Contains(item.Value)) {
                MerchandiseItem mi = ls_preitems.Where(item2 => item2.mcm.Id == item.Value).FirstOrDefault();
                if (mi == null) continue;
                if (mi.addToMeccatByAuto()) b = true;
            }
        }
        //只要有一项不是默认配置就认为修改了
        if (b) MyUIToolTip.Show(Flag.hasAddToMert);
    }

    public void removePet() {
        // With no pet object, curPet is left unchanged.
        if (pet != null) {
            Destroy(pet);
            pet = null;
            curPet = null;//同时将当前宠物置空
        }
    }
    //预览音效
    void previewSound(MerchaniseConfigModel mcm) {
        SoundConfigModel scm = mcm as SoundConfigModel;
        // Entries in the "音效" category are only recorded as the current effect and not played; all
        // other sounds are recorded and queued, and they play in the sound handler.
        if (scm.Categroy == "音效") {
            currentPreEffect = scm;
        } else {
            currentPreScm = scm;
            soundUtils.setQueueSound(new MotionEventArgs { RoleId = rolePlayerInfo.RoleID, BundleName = mcm.Id, Origin = this });
        }
    }
    #endregion

}
