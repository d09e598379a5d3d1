/*
 * Runs the client side of a networked board race. Awake registers handlers for server messages and
 * hooks local events. Start spawns every player's role and the roadblocks. After that, each server
 * message arrives as a MemoryStream, is deserialized with protobuf-net, and becomes camera moves,
 * queued animations and sounds, buff updates and status text. Local prop-card targeting is checked
 * here before MSGSend sends the request, and the server's reply drives the performance. Shared
 * state is dic_roles (keyed by player ID), the motion and sound helpers (keyed by role ID), the
 * static instance, one TimerUtils reused across phases, and MState, whose setter switches camera
 * control on or off.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using TcpLabCommon;
using UnityEngine;

/// <summary>
/// Acts as a scene singleton: Awake publishes this object through the static instance and OnDestroy
/// clears it, so other scripts reach it only while the game scene is alive.
/// </summary>
public class GameManager : MonoBehaviour
{
    public UIManager uiManager;
    public MyPropItemsController myPropItemsController;
    /// <summary>
    /// Ray-cast helper for prop targeting; beginDetect starts it, and its hitTargetEvent leads to
    /// rcu_hitTargetEvent, where the chosen target is checked.
    /// </summary>
    public RayCastUtils rcu;
    public GameInfoController gameInfoController;
    public ScoreController scoreController;
    public ChooseItemsController chooseItemsController;
    public MoveAdapter moveAdapter;
    /// <summary>
    /// Set by initGameSingle: it becomes true only when every other player is AI, and a human
    /// opponent forces it to false. If the player list holds nobody but the local player, the loop
    /// leaves it unchanged.
    /// </summary>
    public bool singalPlayer = false;
    /// <summary>
    /// Loads pet models; each finished load raises completeEvent, which petUtils_completeEvent
    /// turns into a following pet.
    /// </summary>
    public ObjUtils petUtils;
    /// <summary>
    /// Handed to every MyGenerateRole that instanceRole creates, so all character generators share
    /// this one loader.
    /// </summary>
    public ObjUtils aniElementUtils;
    /// <summary>
    /// Backing field for MCameraController; it is filled on first use, not in Awake.
    /// </summary>
    NewCameraController mCameraController;

    /// <summary>
    /// Looks up NewCameraController on Camera.main on first access. If that camera has no such
    /// component, the field stays null and every later access searches again.
    /// </summary>
    public NewCameraController MCameraController
    {
        get { 
            if(mCameraController == null)
            {
                mCameraController = Camera.main.GetComponent<NewCameraController>();
            }
            return mCameraController; 
        }
    }
    /// <summary>
    /// Phases of the local player's turn. The MState setter maps each phase to camera operation
    /// being enabled or disabled.
    /// </summary>
    public enum State
    {
        None,
        Prepare,
        Ordering,
        Ordered,
        Waiting,
        ScratchCarding,
        WaitingProp,
        GameOver
    }

    // 玩家状态
    public State MState
    {
        get { return mState; }
        // Assigning the same state again returns at once, so side effects such as hiding panels
        // for Waiting run only on an actual change.
        set
        {
            if (mState == value)
            {
                return;
            }
            mState = value;
            // Prepare, Ordering, WaitingProp and ScratchCarding let the player operate the camera.
            // None, Ordered, Waiting and GameOver lock it.
            switch (mState)
            {
                case State.None:
                    MCameraController.disableOperate();
                    break;
                case State.Prepare:
                    MCameraController.enableOperate();
                    break;
                case State.Ordering:
                    MCameraController.enableOperate();
                    break;
                case State.Ordered:
                    MCameraController.disableOperate();
                    break;
                // Waiting also tears down any prop targeting that is in progress. hideRangeMyself
                // indexes dic_roles with the local player's ID, so the local role must already be
                // in dic_roles before this state is entered.
                case State.Waiting:
                    hideRangeMyself();
                    hideScratchCard();
                    chooseItemsController.hideChoosePanel();
                    MCameraController.disableOperate();
                    break;
                case State.WaitingProp:
                    MCameraController.enableOperate();
                    break;
                case State.ScratchCarding:
                    MCameraController.enableOperate();
                    break;
                case State.GameOver:
                    MCameraController.disableOperate();
                    break;
            }
        }
    }

    /// <summary>
    /// Base controller that addMotion assigns to every role's Animator;
    /// motionUtils_motion_completeEvent then layers override controllers on top of it.
    /// </summary>
    public RuntimeAnimatorController animatorController = null;

    // 路
    WayContainer mwayContainer;
    /// <summary>
    /// Fetched lazily from Utils.getWayContainer and cached. Every block and way lookup in this
    /// class goes through this property.
    /// </summary>
    public WayContainer MwayContainer {
        get {
            if(mwayContainer == null)
            {
                mwayContainer = Utils.getWayContainer();
            }
            return mwayContainer; 
        }    
    }
    // 计时器
    public TimerUtils timerUtils;

    // 卡牌

    public ScratchCardController scratchCardController;

    // 动作表情
    public ExpressionController expressionController;

    // 游戏状态

    public static GameManager instance;

    /// <summary>
    /// Starts at None, so the first assignment of Prepare in init counts as a change and runs the
    /// camera's enableOperate.
    /// </summary>
    private State mState = State.None;
    
    // 关于角色

    //游戏开始的时候，根据该字典创建角色
    Dictionary<string, KeyValuePair<RolePlayerInfo, MyGenerateRole>> dic_generateRole = new Dictionary<string, KeyValuePair<RolePlayerInfo, MyGenerateRole>>();
    //角色动画更新的时候根据该字典找到角色并更新
    public Dictionary<string, MotionUtils> dic_motionUtils = new Dictionary<string, MotionUtils>();

    /// <summary>
    /// Keyed by role ID, not player ID, like dic_motionUtils. Two players using the same role
    /// therefore share one SoundUtils, and initRole creates only one per role.
    /// </summary>
    private Dictionary<string, SoundUtils> dic_soundUtils = new Dictionary<string, SoundUtils>();
    //根据玩家ID检索到角色
    public Dictionary<string, Role> dic_roles = new Dictionary<string, Role>();

    // 根据玩家ID检索到当前角色意外得到的道具在路上的BlockId
    private Dictionary<string, Dictionary<int, string>> dic_blocks = new Dictionary<string, Dictionary<int, string>>(); 
    
    /// <summary>
    /// 当前游戏玩家最后一次获取道具的玩家
    /// </summary>
    private string lastPlayer = string.Empty; 

    // 事件

    public event System.EventHandler prepareEvent;

    /// <summary>
    /// Raised only in the tutorial, when the local player meets a block. The sender is the Way, and
    /// the block is left in place for the subscriber to handle.
    /// </summary>
    public event System.EventHandler meetBlockEvent;

    /// <summary>
    /// Raised only in the tutorial, after the local player's choice panel has been shown.
    /// </summary>
    public event System.EventHandler useChooseEvent;

    /// <summary>
    /// Raised only in the tutorial, for moves of type MSGMeetBlock. The MSGMove is passed as sender
    /// and no movement is started here, so the subscriber decides when to call msoundDelayMove.
    /// </summary>
    public event System.EventHandler moveEvent;

    /// <summary>
    /// Raised only in the tutorial, after the local number panel appears in onMSGShowNum.
    /// </summary>
    public event System.EventHandler showNumEvent;

    #region public 方法

    /// <summary>
    /// Starts ray detection for the given card; the result comes back through rcu's hitTargetEvent
    /// or notHitTargetEvent.
    /// </summary>
    public void beginDetect(PropCardConfigModel pccm)
    {
        this.rcu.beginDetect(pccm);
    }

    /// <summary>
    /// 停止技能点击监听
    /// </summary>
	public void stopDetect()
    {
        // Ends ray detection; hideRangeMyself also calls rcu.stopDetect directly.
        this.rcu.stopDetect();
    }

    #endregion
    
    #region unity UI 登陆

    /// <summary>
    /// All server handlers are registered here, before Start, so messages that arrive during role
    /// generation already have handlers. The inspector references rcu, moveAdapter and petUtils
    /// must be assigned, and GlobalController.gameInfo must already be filled when the scene loads,
    /// because initGameSingle reads it here.
    /// </summary>
    private void Awake()
    {
        // Published first so code that runs during the rest of Awake can already reach
        // GameManager.instance.
        GameManager.instance = this;
        //比赛开始
        NetManager.getInstance().registMsg(MSGType.MSGResOrder, this.onMSGResOrder);
        //翻牌
        NetManager.getInstance().registMsg(MSGType.MSGScratch, this.onMSGScratch);
        //开始游戏
        NetManager.getInstance().registMsg(MSGType.MSGGameStart, this.onMSGGameStart);
        //胜利
        NetManager.getInstance().registMsg(MSGType.MSGResVictory, this.onMSGResVictory);
        // 玩家退出房间
        NetManager.getInstance().registMsg(MSGType.MSGResExitRoom, this.onMSGResExitRoom);
        // 玩家加入房间
        NetManager.getInstance().registMsg(MSGType.MSGRefreshRoom, this.onMSGRefreshRoom);
        // 角色碰到路障
        NetManager.getInstance().registMsg(MSGType.MSGMeetBlock, this.onMSGMeetBlock);
        // 角色碰到其他玩家
        NetManager.getInstance().registMsg(MSGType.MSGMeetPlayer, this.onMSGMeetPlayer);
        // 同步时间
        NetManager.getInstance().registMsg(MSGType.MSGUpdateTimeSphere, this.onMSGUpdateTimeSphere);
        // 通知客户端选择
        NetManager.getInstance().registMsg(MSGType.MSGUseChoose, this.onMSGUseChoose);
        // 移动
        NetManager.getInstance().registMsg(MSGType.MSGMove, this.onMSGMove);
        // 客户端请求使用道具的响应
        NetManager.getInstance().registMsg(MSGType.MSGResUseProp, this.onMSGResUseProp);
        // 翻牌通知
        NetManager.getInstance().registMsg(MSGType.MSGReScratch, this.onMSGReScratch);
        // 客户端请求响应选择
        NetManager.getInstance().registMsg(MSGType.MSGResUseChoose, this.onMSGResUseChoose);
        // Buff状态改变的时候
        NetManager.getInstance().registMsg(MSGType.MSGUpdateBuff, this.onMSGUpdateBuff);
        // 显示数字
        NetManager.getInstance().registMsg(MSGType.MSGShowNum, this.onMSGShowNum);
        // 添加Block
        NetManager.getInstance().registMsg(MSGType.MSGAddBlock, this.onMSGAddBlock);
        // 玩家表情响应
        NetManager.getInstance().registMsg(MSGType.MSGResUseExpression, this.onMSGResUseExpression);
        // Every subscription made in this block has a matching unsubscribe in OnDestroy.
        GlobalController.instance.moneyChangedEvent += instance_moneyChangedEvent;
        this.rcu.hitTargetEvent += this.rcu_hitTargetEvent;
        this.rcu.notHitTargetEvent += this.rcu_notHitTargetEvent;
        this.moveAdapter.moveComplete += moveAdapter_moveComplete;
        this.petUtils.completeEvent += petUtils_completeEvent;
        // Reads the player list to set singalPlayer. Example: local player, AI, AI gives true;
        // local player, AI, human stops at the human and gives false.
        initGameSingle();
        MCameraController.initCamera();
    }

    /// <summary>
    /// Runs after every Awake, so init can rely on the references wired above.
    /// </summary>
    private void Start()
    {
        this.init();
    }

    /// <summary>
    /// Scans the players other than the local one and stops at the first human.
    /// </summary>
    private void initGameSingle()
    {
        foreach (var item in GlobalController.gameInfo.PlayInfos)
        {
            if (item.PlayerID.isMyself())
            {
                continue;
            }
            if (!item.IsAI)
            {
                singalPlayer = false;
                break;
            }
            singalPlayer = true;
        }
    }
    #endregion

    #region 客户端使用道具

    /// <summary>
    /// 射线检测发生但目标不符合要求的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void rcu_notHitTargetEvent(object sender, RayCastEventArgs e)
    {
    }

    /// <summary>
    /// Sends the ready message five seconds after init. init starts it only outside the tutorial.
    /// </summary>
    IEnumerator delaySendReady()
    {
        yield return new WaitForSeconds(5f);
        MSGSend.sendMSGReady();
    }
    /// <summary>
    /// 射线检测发生并命中了目标的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void rcu_hitTargetEvent(object sender, RayCastEventArgs e)
    {
        var pccm = e.pccm;
        // Dispatches on the card's target type. Each branch checks the hit and sends a use request
        // only when every check passes. A failed check shows a tooltip or silently returns, and
        // targeting stays active so the player can try again.
        switch (pccm.MTargetType)
        {
            case "myself":
                if (e.hitObj == null)
                {
                    return;
                }
                hideRangeMyself();
                // Self-targeted cards send an empty target string along with the card ID and the
                // current circle.
                MSGSend.sendMSGReqUseProp(string.Empty, pccm.Id, this.gameInfoController.circle);
                break;
            case "other":
                if (e.hitObj == null)
                    return;
                var role = e.hitObj.GetComponent<Role>();
                if (role == null)
                {
                    return;
                }
                if (role.playerId.isMyself())
                {
                    MyUIToolTip.Show(Flag.cannotTargetMyself);
                    return;
                }
                // Good cards may only target teammates and bad cards only enemies. Team membership
                // comes from Dic_teamindex.
                if (pccm.MPropCardProperty == "good" && !isSameTeamWithMe(role.playerId))
                {
                    MyUIToolTip.Show(Flag.cannotTargetEnemy);
                    return;
                }
                if (pccm.MPropCardProperty == "bad" && isSameTeamWithMe(role.playerId))
                {
                    MyUIToolTip.Show(Flag.cannotTargetFriend);
                    return;
                }
                var distance = getDistanceWithMe(role.playerId);
                // The card's Range is halved before the comparison. Example: Range 10 means the
                // target must be no more than 5 units away; a distance of 5.2 shows the too-far
                // tooltip.
                if (distance > pccm.Range * 0.5f)
                {
                    MyUIToolTip.Show(Flag.targetIsToFar);
                    return;
                }
                // Clears the range indicator, highlights and detection before sending, so a second
                // click cannot start another request.
                hideRangeMyself();
                MSGSend.sendMSGReqUseProp(role.playerId, pccm.Id, this.gameInfoController.circle);
                break;
            case "road":
                if (e.hitObj == null)
                    return;
                var way = e.hitObj.GetComponent<Way>();
                if (way == null)
                {
                    return;
                }
                if (way.hasBlock())
                {
                    MyUIToolTip.Show(Flag.wayHasBlock);
                    return;
                }
                // A road square under any role, the local one included, is refused with the same
                // tooltip as a square that already has a block.
                foreach (var item in dic_roles)
                {
                    if(item.Value.currentWay.Equals(way))
                    {
                        MyUIToolTip.Show(Flag.wayHasBlock);
                        return;
                    }
                }
                // Measured from the local role's transform to the way's transform, then checked
                // against the same half-Range limit.
                distance = getDistanceWithWay(way);
                if (distance > pccm.Range * 0.5f)
                {
                    MyUIToolTip.Show(Flag.targetIsToFar);
                    return;
                }
                hideRangeMyself();
                // The way ID goes out as a string in the target field; playRoadAni later reads
                // targetPlayerId back with int.Parse.
                MSGSend.sendMSGReqUseProp(way.wayId + string.Empty, pccm.Id, this.gameInfoController.circle);
                break;
        }
    }

    /// <summary>
    /// Distance from the local player's role to another player's role.
    /// </summary>
    float getDistanceWithMe(string targetPlayerId)
    {
        return getDistance(GlobalController.myInfo.Id, targetPlayerId);
    }

    /// <summary>
    /// Both player IDs must be keys of dic_roles, otherwise the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    float getDistance(string playerId1, string playerId2)
    {
        // 算两个角色之间的距离
        var x2 = this.dic_roles[playerId2].transform.position.x;
        var x1 = this.dic_roles[playerId1].transform.position.x;
        var y2 = this.dic_roles[playerId2].transform.position.z;
        var y1 = this.dic_roles[playerId1].transform.position.z;
        var xxyy = System.Math.Abs(x2 - x1) * System.Math.Abs(x2 - x1) + System.Math.Abs(y2 - y1) * System.Math.Abs(y2 - y1);
        var distance = System.Math.Sqrt(xxyy);
        var distancet = Vector3.Distance(this.dic_roles[playerId1].transform.position, this.dic_roles[playerId2].transform.position);
        // The returned value is the full 3D Vector3.Distance between the two role transforms.
        return Vector3.Distance(this.dic_roles[playerId1].transform.position, this.dic_roles[playerId2].transform.position);
    }

    /// <summary>
    /// Distance from the local role to the way's transform; the local role must be in dic_roles.
    /// </summary>
    float getDistanceWithWay(Way way)
    {
        return Vector3.Distance(this.dic_roles[GlobalController.myInfo.Id].transform.position, way.transform.position);
    }

    bool isSameTeamWithMe(string targetPlayerId)
    {
        return isSameTeam(GlobalController.myInfo.Id, targetPlayerId);
    }

    /// <summary>
    /// Two players are on the same team when their Dic_teamindex values are equal. Both IDs must be
    /// present in that dictionary.
    /// </summary>
    bool isSameTeam(string playerId1, string playerId2)
    {
        return GlobalController.gameInfo.Dic_teamindex[playerId1] == GlobalController.gameInfo.Dic_teamindex[playerId2];
    }
    #endregion

    #region 金币变换事件响应
    
    /// <summary>
    /// 全局信息中金币数变换时的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void instance_moneyChangedEvent(object sender, System.EventArgs e)
    {
        // Relays GlobalController's money change to the game-info UI.
        this.updateMoney();
    }

    /// <summary>
    /// 更新UI界面当前玩家的金币数
    /// </summary>
    public void updateMoney()
    {
        // The UI controller itself reads the new amount; nothing is passed in.
        this.gameInfoController.updateMoney();
    }
    #endregion

    #region 销毁
    /// <summary>
    /// 消除注册的事件
    /// </summary>
    void OnDestroy()
    {
        // Clears the singleton and detaches the handlers added in Awake, then the per-role
        // handlers added during init.
        GameManager.instance = null;
        GlobalController.instance.moneyChangedEvent -= instance_moneyChangedEvent;
        this.rcu.hitTargetEvent -= this.rcu_hitTargetEvent;
        this.rcu.notHitTargetEvent -= this.rcu_notHitTargetEvent;
        this.petUtils.completeEvent -= petUtils_completeEvent;
        this.moveAdapter.moveComplete -= moveAdapter_moveComplete;
        //销毁角色的事件

        foreach (var item in dic_roles)
        {
            item.Value.roleMoveController.endEvent -= this.roleMoveController_endEvent;
        }
        foreach (var item in dic_generateRole)
        {
            // Entries remain in dic_generateRole even after their generator component has been
            // destroyed in mgr_generateCompleteEvent, so this loop still reaches them.
            item.Value.Value.generateCompleteEvent -= this.mgr_generateCompleteEvent;
        }

        foreach (var item in dic_motionUtils)
        {
            item.Value.motion_completeEvent -= this.motionUtils_motion_completeEvent;
        }

        foreach (var item in dic_soundUtils)
        {
            item.Value.sound_completeEvent -= this.soundUtils_sound_completeEvent;
        }
    }
    #endregion

    #region 游戏初始化
    /// <summary>
    /// 初始化游戏场景
    /// </summary>
    void init()
    {
        // Order matters here. First the info UI is set up. Then one generator is started per
        // player; roles appear later through mgr_generateCompleteEvent. Blocks are placed next,
        // then either the delayed ready or the tutorial prepareEvent runs. The prepare countdown
        // starts after that, and the state changes to Prepare last.
        gameInfoController.init();
        //实例化角色
        foreach (RolePlayerInfo item in GlobalController.gameInfo.PlayInfos)
        {
            this.instanceRole(item);
        }
        // Places the roadblocks at once, then releases assets five seconds later.
        base.StartCoroutine(this.instanceWayBlock());
        if(!Flag.isGameTutorial)
            StartCoroutine(delaySendReady());
        else if(prepareEvent != null)
            prepareEvent(this, null);
        // The prepare countdown uses Flag.prepareTimeoutTime. Its triggerAction writes the prepare
        // text followed by the remaining time cut down to whole seconds, for example 7.8 s left
        // shows "..7".
        timerUtils.F_TriggerTime = Flag.prepareTimeoutTime;
        timerUtils.triggerAction = ()=>{
            string tipTitle = Flag.prepareState + ".." + (int)timerUtils.RemainingTime;
            uiManager.showNormalStateDes(tipTitle);
        };
        // On tick, prepareTimerUtils_tick reports a prepare timeout to the server.
        timerUtils.tick = prepareTimerUtils_tick;
        timerUtils.StartTimer();
        // Setting Prepare after the timer starts enables camera operation for the preparation
        // phase.
        this.MState = State.Prepare;
    }

    /// <summary>
    /// Stops and resets the timer before sending, so the timeout is reported once, tagged with
    /// MSGReqPrepare.
    /// </summary>
    void prepareTimerUtils_tick()
    {
        timerUtils.StopAndResetTimer();
        MSGSend.sendMSGPlayerTimeOut(new TimeOutInfo { mType = MSGType.MSGReqPrepare });
    }

    /// <summary>
    /// Same as the prepare timeout but tagged with MSGOrder. onMSGResOrder and onMSGGameStart both
    /// install it as the tick handler.
    /// </summary>
    void orderingTimerUtils_tick()
    {
        timerUtils.StopAndResetTimer();
        MSGSend.sendMSGPlayerTimeOut(new TimeOutInfo { mType = MSGType.MSGOrder });
    }

    /// <summary>
    /// The sender is the loaded AudioClip itself, which goes straight to AudioManager.
    /// </summary>
    void soundUtils_sound_completeEvent(object sender, System.EventArgs e)
    {
        var audioClip = sender as AudioClip;
        AudioManager.playSound(audioClip);
    }

    /// <summary>
    /// Called when a generator finishes a character. The model is activated, and the RolePlayerInfo
    /// is found by scanning dic_generateRole for the entry that holds this generator. Then the role
    /// is set up and the generator component is destroyed, while its dictionary entry stays for
    /// getPlayerNameById.
    /// </summary>
    void mgr_generateCompleteEvent(object sender, System.EventArgs e)
    {
        var mgr = sender as MyGenerateRole;
        // 得到角色
        var newRole = mgr.character;
        // 激活进来
        newRole.SetActive(true);
        var fromkv = this.dic_generateRole.Where((item) => { return item.Value.Value.Equals(mgr); });
        var value = fromkv.Select((item) =>
            {
                return item.Value.Key;
            });
        RolePlayerInfo roleinfo = value.FirstOrDefault();
        this.initRole(newRole, roleinfo);//实例化角色数据
        Destroy(mgr);//销毁创建器脚本
    }

    /// <summary>
    /// Builds a fresh AnimatorOverrideController on the animator's current controller. It finds the
    /// first clip whose lower-cased name contains the lower-cased category of the loaded bundle and
    /// swaps in the loaded clip. The controller must contain such a clip; otherwise clip is null
    /// and clip.name throws.
    /// </summary>
    void motionUtils_motion_completeEvent(AnimationClip myClip, MotionEventArgs motionEventArgs)
    {
        var animator = this.dic_roles[motionEventArgs.PlayerId].GetComponent<Animator>();
        var category = GameConfig.getCategoryById(motionEventArgs.BundleName).ToLower();
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
        var clip = overrideController.animationClips.Where(item => item.name.ToLower().Contains(category)).FirstOrDefault();
        overrideController[clip.name] = myClip;
        animator.runtimeAnimatorController = overrideController; 
        // AniState None only loads the clip into its slot and leaves the role's state unchanged.
        // addMotion uses this for the walk clip.
        if (motionEventArgs.AniState == RoleAnimatorController.AniState.None)
        {
            return;
        }
        this.dic_roles[motionEventArgs.PlayerId].setState(motionEventArgs.AniState);
        // Walk, idle and stun stay in their state. Every other state is a one-shot that returns to
        // idle after the clip's length, for example a 1.5 s clip calls delayToIdle(1.5).
        switch (motionEventArgs.AniState)
        {
            case RoleAnimatorController.AniState.walk:
            case RoleAnimatorController.AniState.idle:
            case RoleAnimatorController.AniState.stun:
                break;
            default:
                this.dic_roles[motionEventArgs.PlayerId].delayToIdle(myClip.length);
                break;
        }
    }
    /// <summary>
    /// 实例化角色数据
    /// </summary>
    /// <param name="rolePlayerInfo"></param>
    void instanceRole(RolePlayerInfo rolePlayerInfo)
    {
        //实例化角色
        // 得到初始化角色工具 实例化时创建模型
        MyGenerateRole mgr = this.gameObject.AddComponent<MyGenerateRole>();
        // 携带参数到创建工具
        mgr.mobjUtils = this.aniElementUtils;
        mgr.regCompleteEvent();
        // Stored before generation starts, so the lookup in mgr_generateCompleteEvent can find
        // this player's info. A repeated PlayerID replaces the earlier entry.
        this.dic_generateRole[rolePlayerInfo.PlayerID] = new KeyValuePair<RolePlayerInfo,MyGenerateRole>(rolePlayerInfo, mgr);
        mgr.generateCompleteEvent += this.mgr_generateCompleteEvent;
        // 从字典中得到装备情况
        Dictionary<string, string> roleDic = Utils.getDress(rolePlayerInfo.CurrentDress);
        // 通知创建工具创建指定模型以及指定装备
        dic_generateRole[rolePlayerInfo.PlayerID].Value.GenerateMyCharacter(rolePlayerInfo.RoleID, roleDic, true);
    }

    /// <summary>
    /// Adds every block listed in Dic_blocks right away. After five seconds it unloads Utils.bundle
    /// with Unload(false), which keeps objects already loaded from it, then releases unused assets
    /// and forces a garbage collection.
    /// </summary>
    IEnumerator instanceWayBlock()
    {
        foreach (var item in GlobalController.gameInfo.Dic_blocks)
        {
            MwayContainer.addBlock(item.Key, item.Value.Key, item.Value.Value);
        }
        yield return new WaitForSeconds(5f);
        if(Utils.bundle != null)
            Utils.bundle.Unload(false);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// 初始化角色
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    void initRole(GameObject roleObj, RolePlayerInfo rolePlayerInfo)
    {
        // Motion and sound helpers are created only the first time a role ID appears and are
        // shared by all players on that role.
        MotionUtils motionUtils;
        if (!dic_motionUtils.ContainsKey(rolePlayerInfo.RoleID))
        {
            motionUtils = this.gameObject.AddComponent<MotionUtils>();
            dic_motionUtils[rolePlayerInfo.RoleID] = motionUtils;
            motionUtils.motion_completeEvent += this.motionUtils_motion_completeEvent;
        }
        SoundUtils soundUtils;
        if (!dic_soundUtils.ContainsKey(rolePlayerInfo.RoleID))
        {
            soundUtils = this.gameObject.AddComponent<SoundUtils>();
            dic_soundUtils[rolePlayerInfo.RoleID] = soundUtils;
            soundUtils.sound_completeEvent += this.soundUtils_sound_completeEvent;
        }
        // 添加宠物
        if(!string.IsNullOrEmpty(rolePlayerInfo.CurrentPet))
        {
            PetEventArgs pea = new PetEventArgs();
            pea.petId = rolePlayerInfo.CurrentPet;
            pea.followObj = roleObj;
            petUtils.setQueueObj(pea);
        }
        // 角色动画控制器脚本
        RoleAnimatorController racon = roleObj.AddComponent<RoleAnimatorController>();
        Role role = roleObj.AddComponent<Role>();
        RoleMoveController rmon = roleObj.AddComponent<RoleMoveController>();
        role.roleId = rolePlayerInfo.RoleID;
        role.playerId = rolePlayerInfo.PlayerID;
        role.animator = racon;
        role.playerIndex = GlobalController.gameInfo.Dic_path[rolePlayerInfo.PlayerID];
        role.addShadow();
        role.resetPath();
        // Registered in dic_roles before the move controller is initialised and before
        // registration with moveAdapter, so later lookups by player ID find it.
        dic_roles[rolePlayerInfo.PlayerID] = role;
        rmon.initRole(role);
        role.initRoleMoveController(rmon);
        moveAdapter.register(rolePlayerInfo.PlayerID, role);
        var roleName = GlobalController.instantiateRoleName();
        var roleNameColor = Color.white;
        var teamColor = Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[rolePlayerInfo.PlayerID]);
        // The name label is colored with the player's team color, parsed from the hex string that
        // Utils.getTeamColor returns.
        Color.TryParseHexString(teamColor, out roleNameColor);
        roleName.GetComponentInChildren<FollowedName>().initName(rolePlayerInfo.PlayerID, roleObj, rolePlayerInfo.Name, roleNameColor);
        role.roleMoveController.endEvent += this.roleMoveController_endEvent;
        // Only the local role gets the range indicator used during prop targeting, and the local
        // and other roles are put on different layers.
        if (rolePlayerInfo.PlayerID.isMyself())
        {
            role.addRange();
            roleObj.layer = LayerMask.NameToLayer("myrole");
        }
        else
        {
            roleObj.layer = LayerMask.NameToLayer("otherrole");
        }
        // 给角色的动画添加初始值
        this.addMotion(roleObj, rolePlayerInfo);
        // Added last, on the same GameObject that carries Role.
        roleObj.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Instantiates a copy of the loaded pet object, scales it uniformly by GameScale, and attaches
    /// PetFollowAI so it trails followObj at the configured offset.
    /// </summary>
    void petUtils_completeEvent(object sender, PetEventArgs e)
    {
        var petUtils = sender as ObjUtils;
        var petConfigModel = Utils.getMyPetConfigModel(e.petId);
        var petObj = GameObject.Instantiate(e.obj);
        petObj.transform.localScale = new Vector3(petConfigModel.GameScale, petConfigModel.GameScale, petConfigModel.GameScale);
        var petFollowAi = petObj.AddComponent<PetFollowAI>();
        Vector3 offsetPos = new Vector3(petConfigModel.GameOffset.X, petConfigModel.GameOffset.Y, petConfigModel.GameOffset.Z);
        petFollowAi.init(e.followObj, offsetPos);
    }

    /// <summary>
    /// 为角色添加动作
    /// </summary>
    /// <param name="roleObj"></param>
    /// <param name="rolePlayerInfo"></param>
    void addMotion(GameObject roleObj, RolePlayerInfo rolePlayerInfo)
    {
        // Turns root motion off so position is driven by the movement code, then applies the
        // shared base controller before any clip overrides.
        var animator = roleObj.GetComponent<Animator>();
        animator.applyRootMotion = false;
        animator.runtimeAnimatorController = this.animatorController;
        var walkMotionName = Utils.getWalkMotion(rolePlayerInfo.CurrentWalkMotion);
        // The walk clip is queued with AniState None, so it is only loaded into its slot. The idle
        // clip queued next also puts the role into idle.
        this.dic_motionUtils[rolePlayerInfo.RoleID].setQueueMotion(new MotionEventArgs
        {
            BundleName = walkMotionName,
            PlayerId = rolePlayerInfo.PlayerID,
            RoleId = rolePlayerInfo.RoleID,
            AniState = RoleAnimatorController.AniState.None
        });
        var idleMotionName = Utils.getIdelMotion(rolePlayerInfo.CurrentIdleMotion);
        this.dic_motionUtils[rolePlayerInfo.RoleID].setQueueMotion(new MotionEventArgs
        {
            BundleName = idleMotionName,
            PlayerId = rolePlayerInfo.PlayerID,
            RoleId = rolePlayerInfo.RoleID,
            AniState = RoleAnimatorController.AniState.idle
        });
    }

    #endregion

    #region 角色移动
    /// <summary>
    /// 移动完毕的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void moveAdapter_moveComplete(object sender, System.EventArgs e)
    {
        // When a move finishes, the camera returns to free view and the adapter's step table,
        // circle, move ID and move type are reported back to the server.
        MCameraController.setView(NewCameraController.ViewState.Free);
        var moveAdapter = sender as MoveAdapter;
        MSGSend.sendMSGMoveComplete(moveAdapter.dic_roleSteps, moveAdapter.circle, moveAdapter.moveId, moveAdapter.moveType);
    }
    #endregion

    /// <summary>
    /// Reads the player ID from the entry that gameInfoController treats as current.
    /// </summary>
    public string getCurPlayerId()
    {
        return this.gameInfoController.CurrentGamePlayerInfoItem.roleInfo.PlayerID;
    }
    /// <summary>
    /// 移动完毕之后客户端发送消息询问服务器是否获胜
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void roleMoveController_endEvent(object sender, System.EventArgs e)
    {
        // Finds the player ID by comparing the sender's role with each Role in dic_roles. The
        // sender must belong to a registered role; otherwise the ID is null and the dictionary
        // lookup throws. The victory request carries that role's current way ID.
        var roleMoveController = sender as RoleMoveController;
        var playerId = this.dic_roles.Where((item) => { return (item.Value == roleMoveController.role); }).Select((item) => { return item.Key; }).FirstOrDefault();
        MSGSend.sendMSGReqVictory(this.gameInfoController.circle, playerId, this.dic_roles[playerId].currentWay.wayId);
    }
    #region 服务器消息回调
    #region 比赛开始

    /// <summary>
    /// 服务器公布每个人顺序后的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGGameStart(object obj)
    {
        // Ends the ordering phase. Card UI is cleared, the state moves to Waiting, turn order is
        // applied and game time starts. The shared timer is reset with its countdown text removed,
        // and its tick handler becomes the ordering timeout.
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGGameStart mmsgGameStart = Serializer.Deserialize<MSGGameStart>(ms);
            uiManager.hideState();
            scratchCardController.clearCards();
            this.MState = State.Waiting;
            gameInfoController.orderPlayer(mmsgGameStart.dic_order);
            gameInfoController.beginTime();
            timerUtils.StopAndResetTimer();
            timerUtils.triggerAction = null;
            timerUtils.tick = orderingTimerUtils_tick;
            gameInfoController.initTimer();
        }
    }

    /// <summary>
    /// 接到服务器开始比赛的命令的时候的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGResOrder(object obj)
    {
        var tmpStr = GlobalController.gameInfo.GameMode == Room.GameMode.landlord? Flag.orderingState : Flag.orderingState;
        // Starts the ordering countdown with Flag.timeoutTime and its own text; Restart reuses the
        // same TimerUtils that the prepare phase used.
        timerUtils.F_TriggerTime = Flag.timeoutTime;
        timerUtils.tick = orderingTimerUtils_tick;
        timerUtils.triggerAction = ()=>{
            string tipTitle = tmpStr + ".." + (int)timerUtils.RemainingTime;
            uiManager.showTipStateDes(tipTitle);
        };
        timerUtils.Restart();
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResOrder mmsgBeginGame = Serializer.Deserialize<MSGResOrder>(ms);
            // Shows one card per player, with the order that the server sent.
            this.scratchCardController.showCards(GlobalController.gameInfo.PlayInfos.Length, mmsgBeginGame.order);
            this.gameInfoController.zoomOut();
            this.MState = State.Ordering;
        }
    }

    /// <summary>
    /// 翻牌动作响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGScratch(object obj)
    {
        // Handles a player's turn to scratch a card. The camera goes to that player, server step
        // targets and buffs are applied, then either a short exit (a zero number or trusteeship)
        // or, for the local player, the card is shown. Messages that pass the early exits start
        // that player's timeout.
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGScratch mmsgScratch = Serializer.Deserialize<MSGScratch>(ms);
            this.showCamera(mmsgScratch.playerId);
            this.MCameraController.setView(NewCameraController.ViewState.Normal);
            // Applies the server's step target to every role with a non-zero value; zero means
            // that role is not moved.
            if (mmsgScratch.dic_allsteps != null && mmsgScratch.dic_allsteps.Count > 0)
            {
                foreach (var item in mmsgScratch.dic_allsteps)
                {
                    if (item.Value == 0)
                        continue;
                    dic_roles[item.Key].roleMoveController.setWay(item.Value);
                }
            }
            this.gameInfoController.updateCurCirle(mmsgScratch.circle);
            // Compared before lastPlayer is updated below, so it reports whether the same player
            // scratched last time.
            var isSamePlayer = lastPlayer == mmsgScratch.playerId;
            // When the message carries buffs, those replace the turn bookkeeping. Otherwise a
            // plain scratch activates the current player's buffs and refreshes the previous
            // player's buffs. Example: lastPlayer is A and B scratches, so activeBuff(B) and
            // updateBuff(A) run, and lastPlayer becomes B.
            if (mmsgScratch.dic_buffs != null && mmsgScratch.dic_buffs.Count > 0)
            {
                this.updateBuff(mmsgScratch.dic_buffs);
            }
            else if (mmsgScratch.scratchType == MSGType.MSGScratch)
            {
                this.gameInfoController.activeBuff(mmsgScratch.playerId);
                if (!string.IsNullOrEmpty(lastPlayer) && !isSamePlayer)
                {
                    gameInfoController.updateBuff(lastPlayer);
                }
                lastPlayer = mmsgScratch.playerId;
            }
            this.gameInfoController.setCurrentItemWithOutTimeOut(mmsgScratch.playerId);
            // Another player's turn locks the local player into Waiting and disables props.
            if (!mmsgScratch.playerId.isMyself())
            {
                this.MState = State.Waiting;
                myPropItemsController.setEnableProp(false);
            }


            // A zero number only shows the buff description and returns, so no card and no timeout
            // come from this message.
            if (mmsgScratch.num == 0)
            {
                showBuffDes(mmsgScratch.playerId, mmsgScratch.buffId);
                return;
            }
            // Trusteeship also returns before any card or timeout.
            if (mmsgScratch.buffId == "trusteeship")
            {
                return;
            }
            if (mmsgScratch.playerId.isMyself())
            {
                this.MState = State.ScratchCarding;
                // Props stay off under the silence buff. They are enabled only for a plain scratch
                // that starts a new player's turn; a repeat for the same player leaves them as
                // they were.
                if(gameInfoController.hasBuff(GlobalController.myInfo.Id, "slient"))
                {
                    myPropItemsController.setEnableProp(false);
                }
                else if(mmsgScratch.scratchType == MSGType.MSGScratch && !isSamePlayer)
                {
                    myPropItemsController.setEnableProp(true);
                }
                // The local card falls back to the player's ID when the server gives no scratch
                // ID.
                if (string.IsNullOrEmpty(mmsgScratch.scratchId))
                {
                    mmsgScratch.scratchId = mmsgScratch.playerId;
                }
                this.showScratchCardAndReset(mmsgScratch.num, mmsgScratch.scratchType, mmsgScratch.scratchId);
                this.showCameraMyself();
            }
            // Reached only when neither early return fired. For other players scratchId is passed
            // exactly as received.
            curPlayerTimeout(MSGType.MSGScratch, mmsgScratch.scratchId);
        }
    }

    /// <summary>
    /// Refreshes each player's buff list with the one the server sent.
    /// </summary>
    private void updateBuff(Dictionary<string, List<BuffInfo>> dic_buffs)
    {
        foreach (var item in dic_buffs)
        {
            gameInfoController.refreshBuffById(item.Key, item.Value);
        }
    }

    /// <summary>
    /// Thin pass-throughs so other scripts can drive the per-player timeout through the singleton.
    /// </summary>
    public void reCurPlayerTimeout(MSGType msgType, string timeoutId)
    {
        gameInfoController.reCurPlayerTimeout(msgType, timeoutId);
    }

    public void curPlayerTimeout(MSGType msgType, string timeoutId)
    {
        gameInfoController.curPlayerTimeout(msgType, timeoutId);
    }

    public void stopTimeout(string playerId)
    {
        gameInfoController.stopTimeout(playerId);
    }

    /// <summary>
    /// 使用选择界面的初始化和显示
    /// </summary>
    /// <param name="title"></param>
    /// <param name="ls_chooses"></param>
    /// <param name="chooes"></param>
    public void showAndInitChooseItems(string title, List<string> ls_chooses, string chooseId, string choosetype)
    {
        // Adds the current circle to the choice panel's parameters.
        this.chooseItemsController.showAndInitChooseItems(title, ls_chooses, chooseId, this.gameInfoController.circle, choosetype);
    }
    #endregion

    public string getPlayerNameById(string playerId)
    {
        // Reads the name from the stored RolePlayerInfo, unlike getPlayerName, which asks
        // gameInfoController. It throws if the player was never instantiated.
        return dic_generateRole[playerId].Key.Name;
    }

    /// <summary>
    /// 显示某玩家触发某路障的描述
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="blockId"></param>
    public void showBlockDes(string playerId, string blockId)
    {
        // Builds "[color]name[-]  description" with the team color. The second argument is true
        // unless the block is classed as bad.
        var blockConfigModel = Utils.getWayBlockConfig(blockId);
        var blockDes = blockConfigModel.Description;
        // 得到角色的名称
        string playerName = this.getPlayerName(playerId);
        string inf = string.Format("[{0}]{1}[-]  " + blockDes, Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[playerId]), playerName);
        uiManager.showPNState(inf, !Utils.isBadBlock(blockConfigModel));
    }

    /// <summary>
    /// 显示状态持续性数字引起的buff描述
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="buffId"></param>
    public void showBuffDes(string playerId, string buffId)
    {
        // Same layout as showBlockDes, but the text comes from the buff's ScreenDescription and
        // the flag from isBadBuff.
        var buffConfigModel = Utils.getBuffConfigModel(buffId);
        var buffDes = buffConfigModel.ScreenDescription;
        // 得到角色的名称
        string playerName = this.getPlayerName(playerId);
        string inf = string.Format("[{0}]{1}[-]  " + buffDes, Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[playerId]), playerName);
        uiManager.showPNState(inf, !Utils.isBadBuff(buffConfigModel));
    }

    #region 卡牌
    public void showScratchCard()
    {
        this.scratchCardController.showScratchCard();
    }
    /// <summary>
    /// Unlike showScratchCard, passes the type, ID and number so the card is set up for this
    /// scratch.
    /// </summary>
    public void showScratchCardAndReset(int num, MSGType scratchType, string scratchId)
    {
        this.scratchCardController.showScratchCard(scratchType, scratchId, num);
    }

    public void hideScratchCard()
    {
        this.scratchCardController.hideScratchCard();
    }
    #endregion
    
    /// <summary>
    /// Moves the role using the current circle; playerId must be in dic_roles.
    /// </summary>
    public void move(string playerId, int number)
    {
        dic_roles[playerId].move(number, this.gameInfoController.circle);
    }



    /// <summary>
    /// 服务器裁判结果回调
    /// </summary>
    /// <param name="obj"></param>
    void onMSGResVictory(object obj)
    {
        // The score panel opens only on SUCCESS. The win and loss counters are updated for every
        // listed player in the current room, and for the local profile, whatever the flag.
        // Example: a win raises VictoryNum from 3 to 4 and leaves FailNum as it is.
        using (MemoryStream ms = obj as MemoryStream)
        {
            MSGResVictory mmsgRes = Serializer.Deserialize<MSGResVictory>(ms);
            if(mmsgRes.msgFlag == "SUCCESS")
            {
                scoreController.showPanel();
                scoreController.init(mmsgRes.dic_playerScore);
            }
            foreach (var item in mmsgRes.dic_playerScore)
            {
                // 判断是否是最后的赢家 或者赢得场次增加
                var roleInfo = GlobalController.curRoom.PlayInfos.Where((item2) => { return (item2.PlayerID == item.Key); }).FirstOrDefault();
                if (roleInfo != null)
                {
                    roleInfo.VictoryNum = item.Value.Victory? roleInfo.VictoryNum + 1:roleInfo.VictoryNum;
                    roleInfo.FailNum = item.Value.Victory? roleInfo.FailNum:roleInfo.FailNum + 1;
                }
                if (item.Key.isMyself())
                {
                    GlobalController.rolePlayerInfo.VictoryNum = item.Value.Victory ? GlobalController.rolePlayerInfo.VictoryNum + 1 : GlobalController.rolePlayerInfo.VictoryNum;
                    GlobalController.rolePlayerInfo.FailNum = item.Value.Victory ? GlobalController.rolePlayerInfo.FailNum : GlobalController.rolePlayerInfo.FailNum + 1;
                }
            }
        }
    }

    /// <summary>
    /// 服务器退出房间回调
    /// </summary>
    /// <param name="obj"></param>
    void onMSGResExitRoom(object obj)
    {
        // On success, the room reference is dropped.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResExitRoom mmsgRes = Serializer.Deserialize<MSGResExitRoom>(ms);
            if (mmsgRes.msgFlag == "SUCCESS")
            {
                GlobalController.curRoom = null;
                Debug.Log("MSGResExitRoom");
            }
        }
    }

    /// <summary>
    /// 刷新房间消息返回
    /// </summary>
    /// <param name="obj"></param>
    void onMSGRefreshRoom(object obj)
    {
        // The room snapshot is always replaced. A leave, meaning isjoin is false with an operating
        // player, also marks that player offline.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGRefreshRoom mmsgRefreshRoom = Serializer.Deserialize<MSGRefreshRoom>(ms);
            GlobalController.curRoom = mmsgRefreshRoom.room;
            if (!mmsgRefreshRoom.isjoin && !string.IsNullOrEmpty(mmsgRefreshRoom.operatePlayerId))
            {
                gameInfoController.roleOffLine(mmsgRefreshRoom.operatePlayerId);
            }
        }
    }

    /// <summary>
    /// 服务器推送有人碰到道具的消息的回调
    /// </summary>
    /// <param name="obj"></param>
    void onMSGMeetBlock(object obj)
    {
        // Resolves the block from the way that the server named, plays the matching sound, applies
        // the block's buff and shows its description. Outside the tutorial's local case, it then
        // removes the block and plays the road effect.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGMeetBlock mmsgMeetBlock = Serializer.Deserialize<MSGMeetBlock>(ms);
            var way = MwayContainer.getWay(mmsgMeetBlock.wayNum);
            this.showCamera(mmsgMeetBlock.playerId);
            // Config comes from the block still on the way, so that block must exist when the
            // message arrives. The description below uses the message's blockId instead.
            var blockConfigModel = Utils.getWayBlockConfig(way.wayBlock.id);
            var roleId = dic_roles[mmsgMeetBlock.playerId].roleId;
            var aniName = string.Empty;
            var soundName = string.Empty;
            // Sounds are played only for good or bad blocks; any other property is silent.
            if (blockConfigModel.MWayBlockProperty == "good")
            { 
                aniName = Utils.getMotion(mmsgMeetBlock.usePlayerMotion, "遭遇有利路障动作");
                soundName = Utils.getSound(mmsgMeetBlock.usePlayerSound, "遭遇有利路障声音", string.Empty);
                this.playSound(roleId, soundName);
            }
            else if (blockConfigModel.MWayBlockProperty == "bad")
            {
                aniName = Utils.getMotion(mmsgMeetBlock.usePlayerMotion, "遭遇不利路障动作");
                soundName = Utils.getSound(mmsgMeetBlock.usePlayerSound, "遭遇不利路障声音", string.Empty);
                this.playSound(roleId, soundName);
            }
            if (!string.IsNullOrEmpty(blockConfigModel.BuffId))
            {
                gameInfoController.addABuff(mmsgMeetBlock.playerId, blockConfigModel.BuffId);
            }
            this.showBlockDes(mmsgMeetBlock.playerId, mmsgMeetBlock.blockId);

            // In the tutorial, the local player's block stays and is handed to meetBlockEvent.
            // Every other case destroys it here.
            if (Flag.isGameTutorial && mmsgMeetBlock.playerId.isMyself())
            {
                if (this.meetBlockEvent != null)
                    meetBlockEvent(way, null);
            }
            else
            {
                way.destoryBlock();
                // With no effect configured, the method returns after the block is gone.
                if (string.IsNullOrEmpty(blockConfigModel.FxId))
                {
                    return;
                }
                var fxName = Utils.getSkillConfigModel(blockConfigModel.FxId).RoadFx;
                var fx = Utils.getSkillEffect(fxName);
                fx.transform.parent = way.transform;
                fx.transform.localPosition = Vector3.zero;
                // The road effect is parented to the way at its origin and destroyed after three
                // seconds.
                Destroy(fx, 3f);
            }
        }
    }

    /// <summary>
    /// 服务器推动某玩家碰到其他玩家的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGMeetPlayer(object obj)
    {
        // Shows a colored line naming both players; both IDs must be in Dic_teamindex and
        // dic_generateRole.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var mmsgMeetPlayer = Serializer.Deserialize<MSGMeetPlayer>(ms);
            // 某某玩家 触发 某某玩家某某事件
            string inf = string.Format("[{0}]{1}[-] 偶遇 [{2}]{3}[-] 触发事件", 
            Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgMeetPlayer.triggerPlayerId]), 
            this.getPlayerNameById(mmsgMeetPlayer.triggerPlayerId),
            Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgMeetPlayer.beMeetedPlayerId]),
            this.getPlayerNameById(mmsgMeetPlayer.beMeetedPlayerId));
            uiManager.showNormalStateDes(inf);
        }
    }

    /// <summary>
    /// 判断路障对于该角色是否是这个路障的主人
    /// </summary>
    /// <param name="wayBlock"></param>
    /// <param name="playerId"></param>
    /// <returns></returns>
    bool isBlockMyself(WayBlock wayBlock, string playerId)
    {
        return wayBlock.ownerId == playerId;
    }

    /// <summary>
    /// 同步时间消息的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGUpdateTimeSphere(object obj)
    {
        // Passes the server's current time to the info UI.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGUpdateTimeSphere mmsgUpdateTimeSphere = Serializer.Deserialize<MSGUpdateTimeSphere>(ms);
            gameInfoController.updateTimes(mmsgUpdateTimeSphere.curTime);
        }
    }

    /// <summary>
    /// 使用选择请求的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGUseChoose(object obj)
    {
        // The camera follows the chooser. Only the local player sees the choice panel, but every
        // client starts the chooser's timeout.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var mmsgUseChoose = Serializer.Deserialize<MSGUseChoose>(ms);
            showCamera(mmsgUseChoose.playerId);
            if (mmsgUseChoose.playerId.isMyself())
            {
                this.showAndInitChooseItems(mmsgUseChoose.title, mmsgUseChoose.ls_chooses, mmsgUseChoose.chooseId, mmsgUseChoose.chooseType);
                if (Flag.isGameTutorial && this.useChooseEvent != null)
                {
                    this.useChooseEvent(this, null);
                }
            }
            curPlayerTimeout(MSGType.MSGUseChoose, mmsgUseChoose.chooseId);
        }
    }

    /// <summary>
    /// 服务器推送玩家移动消息的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGMove(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            // The first step key becomes the move ID when the server sent none. Each mover's
            // timeout is stopped, and a local mover loses prop use.
            var mmsgMove = Serializer.Deserialize<MSGMove>(ms);
            foreach (var item in mmsgMove.dic_steps)
            {
                if(string.IsNullOrEmpty(mmsgMove.moveId))
                {
                    mmsgMove.moveId = item.Key;
                }
                if(item.Key.isMyself())
                {
                    myPropItemsController.setEnableProp(false);
                }
                stopTimeout(item.Key);
            }
            // The camera goes to the first entry in dic_steps, so the table must not be empty.
            showCamera(mmsgMove.dic_steps.ElementAt(0).Key);
            this.chooseItemsController.hideChoosePanel();
            this.MwayContainer.setMoveId(mmsgMove.moveId);
            // Tutorial block moves go to moveEvent without starting movement; all others go
            // through the sound delay.
            if (Flag.isGameTutorial && mmsgMove.moveType == MSGType.MSGMeetBlock)
            {
                if (this.moveEvent != null)
                {
                    this.moveEvent(mmsgMove, null);
                }
            }
            else
                this.msoundDelayMove(mmsgMove);
        }
    }

    /// <summary>
    /// 延迟开始移动
    /// </summary>
    /// <param name="dic"></param>
    public void msoundDelayMove(MSGMove msg)
    {
        // Coroutine wrapper so callers such as tutorial subscribers can start the delayed move.
        base.StartCoroutine(this.soundDelayMove(msg));
    }
    IEnumerator soundDelayMove(MSGMove msg)
    {
        // Sounds use the first mover's role.
        var roleId = dic_roles[msg.dic_steps.ElementAt(0).Key].roleId;
        // An optional sound plays first, with 0.5 s before the next step.
        if (!string.IsNullOrEmpty(msg.soundId))
        {
            playSound(roleId, msg.soundId);
            yield return new WaitForSeconds(0.5f);
        }

        // For a single-mover scratch or number move, the step count is spoken by playing a bundle
        // named after its absolute value. Example: -3 plays "3" and waits another 0.5 s, so the
        // total delay can reach 1 s.
        if (msg.moveType == MSGType.MSGScratch || msg.moveType == MSGType.MSGReqUseNum)
        {
            if (msg.dic_steps.Count == 1)
            {
                var num = Mathf.Abs(msg.dic_steps.ElementAt(0).Value);
                // 播放数字朗读语音
                playSound(roleId, num + string.Empty);
                yield return new WaitForSeconds(0.5f);
            }
        }
        // The move starts only after the sounds, and the camera switches to follow.
        moveAdapter.move(msg.dic_steps, msg.moveType, msg.moveId, this.gameInfoController.circle);
        MCameraController.setView(NewCameraController.ViewState.Follow);
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="bundleName"></param>
    public void playSound(string roleId, string bundleName)
    {
        // Queues the sound on the role's shared SoundUtils; roleId must have gone through
        // initRole.
        var soundUtils = dic_soundUtils[roleId];
        soundUtils.setQueueSound(new MotionEventArgs { RoleId = roleId, BundleName = bundleName, Origin = this });
    }

    /// <summary>
    /// 服务器消息客户端请求使用道具的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGResUseProp(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var mmsgResuseProp = Serializer.Deserialize<MSGResUseProp>(ms);
            // The second accepted flag also runs the full performance; any other flag is shown as
            // tooltip text.
            if (mmsgResuseProp.msgFlag == "SUCCESS" || mmsgResuseProp.msgFlag == "被对方抵挡")
            {
                var pccm = Utils.getPropCardConfigModel(mmsgResuseProp.propId);
                var inf = string.Empty;
                var roleId = dic_roles[mmsgResuseProp.usePlayerId].roleId;
                var motionName = string.Empty;
                var soundName = string.Empty;
                var fxId = string.Empty;
                // "other" plays the targeted performance, "myself" adds the card's buff and plays
                // on the user, and "road" runs the road coroutine. Any other target type leaves
                // the status text empty.
                switch (pccm.MTargetType)
                {
                    case "other":
                        this.playTargetAni(mmsgResuseProp, pccm, roleId);
                        string color1 = Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgResuseProp.usePlayerId]);
                        string color2 = Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgResuseProp.targetPlayerId]);
                        inf = string.Format("[{0}]{1}[-] 对玩家 [{2}]{3}[-] 使用了 {4}", color1, this.getPlayerName(mmsgResuseProp.usePlayerId), color2,this.getPlayerName(mmsgResuseProp.targetPlayerId), pccm.Name);
                        break;
                    case "myself":
                        // 播放动画
                        string color = Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgResuseProp.usePlayerId]);
                        inf = string.Format("[{0}]{1}[-] 使用了 {2}", color, this.getPlayerName(mmsgResuseProp.usePlayerId), pccm.Name);
                        if (!string.IsNullOrEmpty(pccm.BuffId))
                        {
                            gameInfoController.addABuff(mmsgResuseProp.usePlayerId, pccm.BuffId);
                        }
                        motionName = Utils.getMotion(mmsgResuseProp.usePlayerMotion, "使用道具于自身动作");
                        soundName = Utils.getSound(mmsgResuseProp.usePlayerSound, string.Empty, pccm.DetailCategroy);
                        base.StartCoroutine(playPerformance(roleId, motionName, soundName, pccm.Id, mmsgResuseProp.usePlayerId, this.dic_roles[mmsgResuseProp.usePlayerId].transform, RoleAnimatorController.AniState.usepropmyself));
                        break;
                    case "road":
                        color = Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgResuseProp.usePlayerId]);
                        inf = string.Format("[{0}]{1}[-] 使用了 {2}", color, this.getPlayerName(mmsgResuseProp.usePlayerId), pccm.Name);
                        //播放动画
                        StartCoroutine(this.playRoadAni(mmsgResuseProp,pccm,roleId));
                        break;
                }
                // The user's timeout stops on a successful use.
                stopTimeout(mmsgResuseProp.usePlayerId);
                uiManager.showNormalStateDes(inf);
            }
            else
            {
                MyUIToolTip.Show(mmsgResuseProp.msgFlag);
            }
            // Checked whatever the flag, so the server can remove the local prop even on a failed
            // use.
            if(mmsgResuseProp.usePlayerId.isMyself() && mmsgResuseProp.removeProp)
            {

                this.removeAProp(mmsgResuseProp.propId);
                myPropItemsController.setEnableProp(false);
            }
        }
    }

    /// <summary>
    /// Turns the user to face the target and fires the user's performance toward the target's
    /// chest. The action runs when the projectile arrives; playPerformance passes it to the Bullet.
    /// </summary>
    private void playTargetAni(MSGResUseProp msg, PropCardConfigModel pccm, string roleId)
    {
        Utils.lookAt(dic_roles[msg.usePlayerId].transform, dic_roles[msg.targetPlayerId].transform);
        var usePlayerMotionName = Utils.getMotion(msg.usePlayerMotion, "使用道具于对方动作");
        var usePlayerSoundName = Utils.getSound(msg.usePlayerSound, string.Empty, pccm.DetailCategroy);
        System.Action action = () =>
                {
                    // When not defended, the user turns back, the target plays the helped or
                    // attacked performance, and the card's buff is added to the target.
                    if (!msg.isDefend)
                    {
                        this.dic_roles[msg.usePlayerId].roleMoveController.lookAtDir();
                        // This reassigns the captured roleId only when the action runs. By then
                        // the call below has already used the user's role ID.
                        roleId = dic_roles[msg.targetPlayerId].roleId;
                        if (pccm.MPropCardProperty == "good")
                        {
                            var tpMotionName = Utils.getMotion(msg.targetPlayerMotion, "被人帮助动作");
                            var tpSoundName = Utils.getSound(msg.targetPlayerSound, "被人帮助声音", string.Empty);
                            base.StartCoroutine(playPerformance(roleId, tpMotionName, tpSoundName, pccm.Id, msg.targetPlayerId, this.dic_roles[msg.targetPlayerId].transform, RoleAnimatorController.AniState.beHelped));
                        }
                        else if (pccm.MPropCardProperty == "bad")
                        {
                            var tpMotionName = Utils.getMotion(msg.targetPlayerMotion, "被人攻击动作");
                            var tpSoundName = Utils.getSound(msg.targetPlayerSound, "被人攻击声音", string.Empty);
                            base.StartCoroutine(playPerformance(roleId, tpMotionName, tpSoundName, pccm.Id, msg.targetPlayerId, this.dic_roles[msg.targetPlayerId].transform, RoleAnimatorController.AniState.beAttacked));
                        }
                        if (!string.IsNullOrEmpty(pccm.BuffId))
                        {
                            this.gameInfoController.addABuff(msg.targetPlayerId, pccm.BuffId);
                        }
                    }
                    // The extra buff is applied to the target even when the card was defended; a
                    // removal also shows the defended text.
                    if (!string.IsNullOrEmpty(msg.extBuffId))
                    {
                        if (msg.extBuffState == Flag.remove)
                        {
                            this.gameInfoController.removeABuff(msg.targetPlayerId, msg.extBuffId);
                            uiManager.showNormalStateDes(Flag.beDefend);
                        }
                        if (msg.extBuffState == Flag.add)
                        {
                            gameInfoController.addABuff(msg.targetPlayerId, msg.extBuffId);
                        }
                    }
                };
        // Flag.chestpos must name a child of the target's transform, because the projectile aims
        // at that child.
        base.StartCoroutine(playPerformance(roleId, usePlayerMotionName, usePlayerSoundName, pccm.Id, msg.usePlayerId, (this.dic_roles[msg.targetPlayerId].transform.Find(Flag.chestpos)), RoleAnimatorController.AniState.usepropother, action));
    }
    /// <summary>
    /// The target field carries the way ID, which int.Parse turns back into a number.
    /// </summary>
    IEnumerator playRoadAni(MSGResUseProp msg, PropCardConfigModel pccm, string roleId)
    {
        var way = MwayContainer.getWay(int.Parse(msg.targetPlayerId));
        Utils.lookAt(dic_roles[msg.usePlayerId].transform, way.transform);
        var usePlayerMotionName = Utils.getMotion(msg.usePlayerMotion, "使用道具于对方动作");
        var usePlayerSoundName = Utils.getSound(msg.usePlayerSound, string.Empty, pccm.DetailCategroy);
        System.Action action = () =>
            {
                var fxIdname = Utils.getSkillConfigModel(pccm.Id).BehurtFx;
                // With no BehurtFx configured, the action returns before showWayBlock, so the
                // block is not revealed.
                if (string.IsNullOrEmpty(fxIdname))
                {
                    return;
                }
                var fx = Utils.getSkillEffect(fxIdname);
                fx.transform.parent = way.transform;
                fx.transform.localPosition = Vector3.zero;
                # region 显示道具
                way.showWayBlock();
                Destroy(fx, 3f);
                #endregion
            };
        base.StartCoroutine(playPerformance(roleId, usePlayerMotionName, usePlayerSoundName, pccm.Id, msg.usePlayerId, way.transform, RoleAnimatorController.AniState.useproproad, action));
        // After two seconds the user turns back to its path direction.
        yield return new WaitForSeconds(2f);
        dic_roles[msg.usePlayerId].roleMoveController.lookAtDir();
    }
    /// <summary>
    /// Queues the motion and sound at once, then handles the effect by state. Self-use and hit
    /// effects attach to a bone. Targeted and road uses wait 0.4 s and launch a trail from the
    /// palm, and that trail's Bullet runs the action. Any other state, such as beHelped, gets no
    /// effect.
    /// </summary>
    IEnumerator playPerformance(string roleId, string bundleMotionName, string bundleSoundName, string fxId, string playerId, Transform target, RoleAnimatorController.AniState aniState, System.Action action = null)
    {
        var motionUtils = dic_motionUtils[roleId];
        motionUtils.setQueueMotion(new MotionEventArgs { BundleName = bundleMotionName, PlayerId = playerId, RoleId = roleId, AniState = aniState });
        this.playSound(roleId, bundleSoundName);
        var fxName = string.Empty;
        switch (aniState)
        {
            case RoleAnimatorController.AniState.usepropmyself:
                fxName = Utils.getSkillConfigModel(fxId).MyselfFx;
                if (string.IsNullOrEmpty(fxName))
                {
                    yield break;
                }
                var fx = Utils.getSkillEffect(fxName);
                // The bone comes from the second "_"-separated token of the effect name; for
                // example "fx_Spine_x" gives "Spine", and Flag.origin means the role root. Names
                // with fewer than two tokens throw.
                var transpos = fxName.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
                var targetTrans = transpos.Equals(Flag.origin) ? this.dic_roles[playerId].transform : this.dic_roles[playerId].transform.Find(transpos);
                fx.transform.parent = targetTrans;
                fx.transform.localPosition = Vector3.zero;
                Destroy(fx, 3f);
                break;
            case RoleAnimatorController.AniState.usepropother:
            case RoleAnimatorController.AniState.useproproad:
                yield return new WaitForSeconds(0.4f);
                fxName = Utils.getSkillConfigModel(fxId).TrailFx;
                if (string.IsNullOrEmpty(fxName))
                {
                    // If no trail is configured, the coroutine ends here and the action is never
                    // run, so nothing in playTargetAni's arrival action happens.
                    yield break;
                }
                fx = Utils.getSkillEffect(fxName);
                var shooter = this.dic_roles[playerId].transform.Find(Flag.palmpos);
                fx.transform.position = shooter.position;
                var bullet = fx.AddComponent<Bullet>();
                bullet.action = action;
                bullet.shoot(this.dic_roles[playerId].transform, target, 8);
                // The camera follows the projectile while it flies.
                MCameraController.setView(NewCameraController.ViewState.Follow,fx);
                break;
            case RoleAnimatorController.AniState.beAttacked:
                fxName = Utils.getSkillConfigModel(fxId).BehurtFx;
                if (string.IsNullOrEmpty(fxName))
                {
                    yield break;
                }
                fx = Utils.getSkillEffect(fxName);
                transpos = fxName.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
                targetTrans = transpos.Equals(Flag.origin) ? this.dic_roles[playerId].transform : this.dic_roles[playerId].transform.Find(transpos);
                fx.transform.parent = targetTrans;
                fx.transform.localPosition = Vector3.zero;
                Destroy(fx, 3f);
                break;

        }
    }
    /// <summary>
    /// Removes the prop from the UI list and from the stored props.
    /// </summary>
    private void removeAProp(string propId)
    {
        myPropItemsController.removePropItem(propId);
        Utils.removeAProp(propId);
    }

    void onMSGReScratch(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            // Repeats the card for the local player without resetting it, and every client
            // restarts that player's timeout.
            var mmsgResScratch = Serializer.Deserialize<MSGReScratch>(ms);
            if (mmsgResScratch.playerId.isMyself())
            {
                this.MState = State.ScratchCarding;
                this.showScratchCard();
                this.showCameraMyself();
            }
            curPlayerTimeout(MSGType.MSGScratch, mmsgResScratch.playerId);
        }
    }

    /// <summary>
    /// 请求选择的响应
    /// </summary>
    /// <param name="obj"></param>
    void onMSGResUseChoose(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            // The chooser's timeout stops, and the status line names the choice.
            var mmsgResUseChoose = Serializer.Deserialize<MSGResUseChoose>(ms);
            stopTimeout(mmsgResUseChoose.playerId);
            var chooseConfigModel = Utils.getChooseConfigModel(mmsgResUseChoose.chooseId);
            string inf = string.Format("[{0}]{1}[-]  选择了 {2}", Utils.getTeamColor(GlobalController.gameInfo.Dic_teamindex[mmsgResUseChoose.playerId]), this.getPlayerName(mmsgResUseChoose.playerId), chooseConfigModel.Description);
            uiManager.showNormalStateDes(inf);
            var roleId = dic_roles[mmsgResUseChoose.playerId].roleId;
            // One sound plays when a good choice targets the chooser or a bad choice targets
            // someone else; the other sound plays in the two remaining cases. Properties other
            // than good or bad play nothing.
            if (chooseConfigModel.MProperty == "good" && mmsgResUseChoose.playerId == mmsgResUseChoose.targetPlayerId)
            {
                this.playSound(roleId, Utils.getSound(string.Empty, "使用好选择", string.Empty));
            }
            else if (chooseConfigModel.MProperty == "good" && mmsgResUseChoose.playerId != mmsgResUseChoose.targetPlayerId)
            {
                this.playSound(roleId, Utils.getSound(string.Empty, "使用坏选择", string.Empty));
            }
            else if (chooseConfigModel.MProperty == "bad" && mmsgResUseChoose.playerId == mmsgResUseChoose.targetPlayerId)
            {
                this.playSound(roleId, Utils.getSound(string.Empty, "使用坏选择", string.Empty));
            }
            else if (chooseConfigModel.MProperty == "bad" && mmsgResUseChoose.playerId != mmsgResUseChoose.targetPlayerId)
            {
                this.playSound(roleId, Utils.getSound(string.Empty, "使用好选择", string.Empty));
            }
        }
    }

    void onMSGUpdateBuff(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var mmsgUpdateBuff = Serializer.Deserialize<MSGUpdateBuff>(ms);
            this.updateBuff(mmsgUpdateBuff.dic_buffs);
        }
    }

    void onMSGAddBlock(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var mmsgAddBlock = Serializer.Deserialize<MSGAddBlock>(ms);
            // The remove flag decides between placing a block and destroying the block on that
            // way.
            if (!mmsgAddBlock.remove)
            {
                this.MwayContainer.addBlock(mmsgAddBlock.wayId, mmsgAddBlock.blockId, mmsgAddBlock.ownerId, false);
            }
            else
            {
                // 销毁模型
                this.MwayContainer.destoryBlock(mmsgAddBlock.wayId);
            }
        }
    }
    void onMSGResUseExpression(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var msg = Serializer.Deserialize<MSGResUseExpression>(ms);
            // Attaches the expression to the player's role object.
            expressionController.genFollowedExpression(msg.expressionId, dic_roles[msg.playerId].gameObject);
        }
    }

    /// <summary>
    /// 数字显示完毕
    /// </summary>
    /// <param name="obj"></param>
    void onMSGShowNum(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            var mmsgShowNum = Serializer.Deserialize<MSGShowNum>(ms);
            // Locally, the card closes and a ShowNumController must exist in the scene. Every
            // client starts the timeout.
            if (mmsgShowNum.playerId.isMyself())
            {
                this.hideScratchCard();
                FindObjectOfType<ShowNumController>().showMyNumPanel();
                if (Flag.isGameTutorial && this.showNumEvent != null)
                {
                    this.showNumEvent(this, null);
                }
            }
            curPlayerTimeout(MSGType.MSGShowNum, mmsgShowNum.playerId);
        }
    }

    #endregion

    public string getPlayerName(string playerId)
    {
        return gameInfoController.getRoleNameByPlayerId(playerId);
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown player.
    /// </summary>
    public Role getRoleById(string playerId)
    {
        return dic_roles[playerId];
    }

    /// <summary>
    /// 延迟后释放场景并回到大厅
    /// </summary>
    /// <returns></returns>
    IEnumerator delayToHall()
    {
        yield return new WaitForSeconds(Flag.delayToHallSec);
        Utils.asyncToLevel(Flag.HallSceneName);
        //至为空
        this.clearGameInfo();
    }

    void clearGameInfo()
    {
        GlobalController.gameInfo = null;
    }

    public void showCamera(string playerId)
    {
        // Points the camera at the player's role; the ID must be in dic_roles.
        this.MCameraController.setRole(dic_roles[playerId].gameObject);
    }

    /// <summary>
    /// Asks the server to continue within the current circle.
    /// </summary>
    public void reqContinueCircle(string playerId)
    {
        MSGSend.sendMSGReqContinue(this.gameInfoController.circle, playerId);
    }

    public void cancelProp()
    {
        // Backs out of targeting: the state returns to ScratchCarding, the targeting state is
        // cleared and the card comes back.
        MState = State.ScratchCarding;
        hideRangeMyself();
        showScratchCard();
    }

    public void useProp(MyPropItem mpi)
    {
        // A prop can be used only while the card allows it, during ScratchCarding or WaitingProp,
        // and while the controller allows use.
        if(!this.scratchCardController.canCurScratch())
        {
            return;
        }
        if (MState != State.ScratchCarding && MState != State.WaitingProp)
        {
            return;
        }
        if (!myPropItemsController.CanUse)
        {
            return;
        }
        // Clicking the active item again cancels it; any other item starts targeting and becomes
        // the current item.
        if(mpi.MOperateMode != MyPropItem.OperateMode.Active)
        {
            this.useProp(mpi.pcc);
            mpi.setCurrent();
        }
        else
        {
            cancelProp();
        }
    }

    public void useProp(PropCardConfigModel pccm)
    {
        // The silence buff blocks every card before any targeting starts.
        if (gameInfoController.hasBuff(GlobalController.myInfo.Id, "slient"))
        {
            MyUIToolTip.Show(Flag.hasSlientBuff);
            return;
        }
        // All three target types run the same steps; an unknown type does nothing.
        switch (pccm.MTargetType)
        {
            case "other":
                showCameraMyself();
                showRangeMyself(pccm);
                hideScratchCard();
                break;
            case "myself":
                //播放表现
                showCameraMyself();
                showRangeMyself(pccm);
                hideScratchCard();
                break;
            case "road":
                //播放表现
                showCameraMyself();
                showRangeMyself(pccm);
                hideScratchCard();
                break;
        }
    }

    public void showCameraMyself()
    {
        this.showCamera(GlobalController.myInfo.Id);
    }

    void showRangeMyself(PropCardConfigModel pccm)
    {
        // Shows the local range, enters WaitingProp, starts ray detection and highlights the valid
        // targets.
        dic_roles[GlobalController.myInfo.Id].showRange(pccm);
        MState = State.WaitingProp;
        this.beginDetect(pccm);
        this.showRoleColor(pccm);
    }

    void hideRangeMyself()
    {
        // Undoes showRangeMyself and also clears the current prop item.
        dic_roles[GlobalController.myInfo.Id].hideRange();
        myPropItemsController.cancelCurrent();
        this.rcu.stopDetect();
        this.restoreRoleColor();
    }

    private void restoreRoleColor()
    {
        this.uiManager.hideState();
        // Clears the highlight on every role and hides the prompt.
        for (int i = 0; i < dic_roles.Count; i++)
        {
            var rolePair = dic_roles.ElementAt(i);
            rolePair.Value.IsSelect = false;
        }
    }

    private void showRoleColor(PropCardConfigModel pccm)
    {
        // For self cards, only the local role is highlighted. For other cards the local role is
        // cleared, while teammates and enemies out of range are skipped and keep their previous
        // highlight. Road cards get no prompt or highlight.
        switch (pccm.MTargetType)
        {
            case "myself":
                this.uiManager.showNormalStateDes("点击自身以使用卡牌", 100f);
                for (int i = 0; i < dic_roles.Count; i++)
                {
                    var rolePair = dic_roles.ElementAt(i);
                    var playerId = rolePair.Key;
                    if(playerId.isMyself())
                    {
                        this.dic_roles[playerId].IsSelect = true;
                    }
                    else
                    {
                        this.dic_roles[playerId].IsSelect = false;
                    }   
                }
                break;
            case "other":
                this.uiManager.showNormalStateDes("点击敌方玩家以使用卡牌", 100f);
                for (int i = 0; i < dic_roles.Count; i++)
                {
                    var rolePair = dic_roles.ElementAt(i);
                    var playerId = rolePair.Key;
                    if(playerId.isMyself())
                    {
                        this.dic_roles[playerId].IsSelect = false;
                    }
                    else
                    {
                        if(isSameTeamWithMe(playerId))
                            continue;
                        var distance = this.getDistanceWithMe(playerId);
                        // Uses the same half-Range rule as rcu_hitTargetEvent, so highlighted
                        // enemies pass that distance check.
                        if(distance <= pccm.Range * 0.5f)
                        {
                            GameDebug.Log("pccm.Range * 0.5f------>" + pccm.Range * 0.5f);
                            GameDebug.Log("distance------>" + distance);
                            this.dic_roles[playerId].IsSelect = true;
                        }
                    }
                }
                break;
        }
    }

    #region unity内置事件

    /// <summary>
    /// Tells the server when the app goes to the background and when it comes back.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            MSGSend.sendMSGPlayerScreenOut();
        }
        // 用户进入游戏
        else
        {
            MSGSend.sendMSGPlayerScreenIn();
        }
    }
    
    #endregion
}
