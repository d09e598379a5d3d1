/*
 * Runs the in-game tutorial: when the tutorial flag is set, it listens to GameManager and
 * ScratchCardController events and answers each one with a hint stage. A stage shows three overlay
 * panels, dims the scene with the shadow texture, frames a target with the border sprite and an
 * arrow, and writes a description. Each stage starts by clearing old click handlers, either
 * directly or through show. It then queues handlers on trigger_border or trigger_shadow that
 * perform the real game action and lead to the next stage. Stages whose target can move set a
 * public flag, so Update re-frames the target every frame until a click clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
/// <summary>
/// The tutorial text uses NGUI colour markup: [FFD700] starts a gold span and [-] ends it.
/// </summary>
public class GameTurorial : MonoBehaviour
{
    public Transform sprite_arrows;
    public UISprite sprtie_border;
    public Transform sprtie_des;
    public UILabel label_des;
    public UITexture texture_shadow;
    public UIEventTrigger trigger_border;
    public UIEventTrigger trigger_shadow;
    /// <summary>
    /// offsetX/offsetY push the arrow in from the target toward the screen centre.
    /// offsetX1/offsetY1 do the same for the description box.
    /// </summary>
    public float offsetX;
    public float offsetY;
    public float offsetX1;
    public float offsetY1;
    /// <summary>
    /// x and y hold the last arrow position. x1 and y1 hold the last description position computed
    /// by the widget overload of init.
    /// </summary>
    private float x, y,x1,y1;
    public UIPanel panel1;
    public UIPanel panel2;
    public UIPanel panel3;
    public UILabel label_showGameState;
    public ScratchCardController scc;
    /// <summary>
    /// This is the road tile that the bomb tip frames. showWay sets it and mshowWay reads it every
    /// frame.
    /// </summary>
    Transform targetBombTransform;
    public Transform arrowAlignTransform;
    public UIWidget propcontainer_widget;
    public UIWidget tipscrollview_widget;
    UIWidget targetsnailWidget;
    public UIWidget scrollview_widget;
    /// <summary>
    /// This is the role framed by mShowRole. It is also the hit object sent when the border is
    /// clicked, and showRole or showMyself sets it.
    /// </summary>
    Role curRole;
    public ShowNum mshowNum;
    /// <summary>
    /// The way stored by meetBlockEvent is read when moveEvent fires, so meetBlockEvent must arrive
    /// first for showMeetBlock to see the current block.
    /// </summary>
    Way way;
    MSGMove msgMove;
    public GameManager MGameManager;
    #region 变量
    public static GameTurorial instance;
    public GameTurorial()
    {
    }
    #endregion
    #region 系统函数
    void Awake()
    {
        // When the tutorial is off, nothing is subscribed and instance stays unset. OnDestroy
        // still removes the handlers, which does nothing for delegates that were never added.
        if (Flag.isGameTutorial == false)
            return;

        instance = this;
        MGameManager.prepareEvent += MGameManager_prepareEvent;
        MGameManager.showNumEvent += MGameManager_showNumEvent;
        MGameManager.useChooseEvent += MGameManager_useChooseEvent;
        MGameManager.meetBlockEvent += MGameManager_meetBlockEvent;
        MGameManager.moveEvent += MGameManager_moveEvent;
        scc.flyThreeCardComplete += scc_flyThreeCardComplete;
        scc.flyACardCompleteEvent += scc_flyACardCompleteEvent;
    }

    void MGameManager_moveEvent(object sender, System.EventArgs e)
    {
        msgMove = sender as MSGMove;
        showMeetBlock(way);

    }

    void MGameManager_meetBlockEvent(object sender, System.EventArgs e)
    {
        way = sender as Way;
    }

    void MGameManager_useChooseEvent(object sender, System.EventArgs e)
    {
        showUseChoose();
    }

    void MGameManager_showNumEvent(object sender, System.EventArgs e)
    {
        showNum();

    }

    void scc_flyACardCompleteEvent(object sender, System.EventArgs e)
    {
        // circle is the current round, and each tutorial round has its own prop tip. Rounds other
        // than 2, 3 and 7 get no tip here.
        if (MGameManager.gameInfoController.circle == 2)
        {
            tipUseBomb();
        }
        if (MGameManager.gameInfoController.circle== 3)
        {
            tipUseSnail();
        }
        if (MGameManager.gameInfoController.circle==7)
        {
            showtipConman();
        }
    }
    /// <summary>提示三张牌发出后的事件
    /// 
    /// </summary>
    void scc_flyThreeCardComplete(object sender, System.EventArgs e)
    {
        ShowOrdingCard();
    }
    void Update()
    {
        // Each flag stays set from the stage that starts it until that stage's click handler, or
        // showNum, clears it. While set, the frame is recomputed every frame so it follows
        // scrolling or moving targets.
        if (showWayBlock)
        {
            mshowWay();
        }
        if (showSnail)
        {
            showSnialArrowAndBorder();
        }
        if (isshowRole)
        {
            mShowRole();
        }
    }

    #endregion

    #region MyRegion

    /// <summary>
    /// Unsubscribes from the managers and clears instance when the tutorial is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (instance != null)
        {
            instance = null;
        }
        MGameManager.prepareEvent -= MGameManager_prepareEvent;
        MGameManager.showNumEvent -= MGameManager_showNumEvent;
        MGameManager.useChooseEvent -= MGameManager_useChooseEvent;
        MGameManager.meetBlockEvent -= MGameManager_meetBlockEvent;
        MGameManager.moveEvent-=MGameManager_moveEvent;
        scc.flyThreeCardComplete -= scc_flyThreeCardComplete;
        scc.flyACardCompleteEvent -= scc_flyACardCompleteEvent;
    }
    /// <summary>提示蜗牛
    /// 
    /// </summary>
    void showSnialArrowAndBorder()
    {
        // This is called every frame while showSnail is set, so the border tracks the snail card
        // as the player drags the prop bar.
        init(targetsnailWidget, true, new Vector3(-425, 333, 0), "[FFD700]往←拖动道具栏[-],直至箭头标示", (byte)100);
    }
    public bool showWayBlock;
    public bool showSnail;
    public bool isshowRole;
    void mshowWay()
    {
        // The bomb's road tile is framed in UI space as a fixed 150 by 150 box.
        Vector3 temp = Utils.WorldToUI(targetBombTransform.position);
        init(temp, new Vector2(150, 150), true, new Vector3(520, 178, 0), "往[FFD700]→和↑拖动屏幕[-],直至看到箭头标示后点击路面", (byte)100);
        float targetX, targetY;
        // The arrow is clamped so it never sits left of or below arrowAlignTransform. For example,
        // an arrow at x 0.2 with the align point at x 0.5 is moved to x 0.5.
        targetX = sprite_arrows.position.x < arrowAlignTransform.position.x ? arrowAlignTransform.position.x : sprite_arrows.position.x;
        targetY = sprite_arrows.position.y < arrowAlignTransform.position.y ? arrowAlignTransform.position.y : sprite_arrows.position.y;
        sprite_arrows.position = new Vector3(targetX, targetY, sprite_arrows.position.z);
    }
    /// <summary>
    /// 提示使用炸弹卡-放置场上
    /// </summary>
    public void showWay(PropCardConfigModel mpccm)
    {
        #region init Tip
        // The shadow's colliders are turned off while the road is framed. The click handler below
        // turns them back on.
        texture_shadow.GetComponent<Collider>().enabled = false;
        trigger_shadow.GetComponent<Collider>().enabled = false;
        resetTrigger();
        // 11008 is the tile the tutorial wants the bomb placed on.
        targetBombTransform = MGameManager.MwayContainer.getWay(11008).transform;
        #endregion
        showWayBlock = true;
        // The three panels drop 90 in depth for this step, and the click handler adds the same 90
        // back. The two changes must stay paired, or the panel order drifts on each run.
        panel1.depth -= 90;
        panel2.depth -= 90;
        panel3.depth -= 90;
        trigger_border.onClick.Add(new EventDelegate(delegate()
        {
            // Scratching on card 0 was disabled by tipUseBomb and is restored here. The hit event
            // is then raised as if the player had tapped the tile.
            scc.ls_currentShowScartch[0].enableScartch();
            showWayBlock = false;
            RayCastEventArgs mrce = new RayCastEventArgs();
            mrce.hitObj = targetBombTransform.gameObject;
            mrce.pccm = mpccm;
            MGameManager.rcu_hitTargetEvent(null, mrce);
            hideTutorial();
            panel1.depth += 90;
            panel2.depth += 90;
            panel3.depth += 90;
            texture_shadow.GetComponent<Collider>().enabled = true;
            trigger_shadow.GetComponent<Collider>().enabled = true;
        }
        ));

    }
    void MGameManager_prepareEvent(object sender, EventArgs e)
    {
        StartCoroutine(mdelayShowhowGameState());
    }
    IEnumerator mdelayShowhowGameState()
    {
       
        // The status tip waits 3 seconds after the prepare event.
        yield return new WaitForSeconds(3);
        showGameState();
    }
    /// <summary>显示游戏状态.进入游戏页面的提示
    /// 
    /// </summary>
    public void showGameState()
    {
        // The prop bar is snapped back, and its drag scripts are disabled, so it cannot be
        // scrolled during the intro.
        propcontainer_widget.GetComponentInChildren<UIScrollView>().ResetPosition();
        foreach (var item in propcontainer_widget.GetComponentsInChildren<UIDragScrollView>())
        {
            item.enabled = false;
        }
        showTutorial();
        show(label_showGameState, false, new Vector3(-425, 333, 0), "欢迎进入游戏中,游戏通过刮牌行走获取胜利,这里显示的是[FFD700]当前游戏和玩家状态[-], [FFD700]点击[-]继续", delegate()
        {
            // Clicking sends the ready message first, then closes the tutorial.
            trigger_border.onClick.Add(new EventDelegate(MSGSend.sendMSGReady));
            trigger_border.onClick.Add(new EventDelegate(hideTutorial));

        }, trigger_border);
        // The border grows by 80 in each direction. This must come after show, because init copies
        // the label's size onto the border.
        sprtie_border.width += 80;
        sprtie_border.height += 80;
    }
    /// <summary>提示刮牌
    /// 
    /// </summary>
    public void ShowOrdingCard()
    {
        showTutorial();
        // Card index 1 is highlighted, and the other two cards are locked so only it can be
        // scratched.
        show(scc.ls_currentShowScartch[1].GetComponent<UIWidget>(), 
            true, 
            null, 
            "[FFD700]刮擦[-]当前牌,获取数字,推荐使用[FFD700]N[-]或者[FFD700]Z[-]手势,[FFD700]当边框变亮后松手[-]即为提交", 
            delegate()
        {
            scc.ls_currentShowScartch[0].disableScratch();
            scc.ls_currentShowScartch[2].disableScratch();
            scc.ls_currentShowScartch[1].confirmCardEvent += GameTurorial_confirmCardEvent;
            // Clicking the border instead of scratching re-runs this stage. The tip only closes
            // through confirmCardEvent.
            trigger_border.onClick.Add(new EventDelegate(ShowOrdingCard));
        },trigger_border);
    }
    #endregion

    /// <summary>
    /// 第二回合提示使用道具
    /// </summary>
    public void tipUseBomb()
    {
        showTutorial();
        scc.ls_currentShowScartch[0].disableScratch();
        // FirstOrDefault returns null when no bombCard is owned, and the next line reads the
        // result directly. The prop must therefore be present in round 2.
        MyPropItem tempItem = MGameManager.myPropItemsController.ls_myProps.Where(item => item.pcc.Id == "bombCard").FirstOrDefault();
        UIWidget widget = tempItem.GetComponent<UIWidget>();
        show(widget, true, null, "我们可以使用道具攻击其他玩家,道具分为对[FFD700]自身[-],[FFD700]路面[-],和[FFD700]对方玩家[-]使用,每回合只能使用一次,[FFD700]点击炸弹卡[-],在[FFD700]路面上[-]放置一个炸弹", delegate
        {
            // show adds the parent-restore handler before running this action, and handlers run in
            // the order added. A click therefore restores the card's parent, uses the prop, stops
            // detection, and then moves to the road step.
            trigger_border.onClick.Add(new EventDelegate(delegate()
            {
                MGameManager.useProp(tempItem.pcc);
                MGameManager.stopDetect();
            }));
            trigger_border.onClick.Add(new EventDelegate(delegate()
            {
                showWay(tempItem.pcc);
            }));
        },trigger_border, 100);
    }
    #region 第三回合提示使用道具
    public void tipUseSnail()
    {
        resetTrigger();
        showTutorial();
        scc.ls_currentShowScartch[0].disableScratch();
        MyPropItem tempItem = MGameManager.myPropItemsController.ls_myProps.Where(item => item.pcc.Id == "snailCard").FirstOrDefault();
        UIWidget widget = tempItem.GetComponent<UIWidget>();
        // AddChild places a copy of the border trigger under the snail card, with the card's size,
        // so a clickable area moves with the card inside the scroll view.
        UIWidget widget2 = NGUITools.AddChild(widget.gameObject, trigger_border.gameObject).GetComponent<UIWidget>();
        widget2.width = widget.width;
        widget2.height = widget.height;
        scrollview_widget.gameObject.SetActive(true);
        // Alpha 1 out of 255 keeps the border object present but nearly invisible.
        trigger_border.GetComponent<UIWidget>().color = new Color32(255, 255, 255, 1);
        targetsnailWidget = widget;
        showSnail = true;
        trigger_border.onClick.Add(new EventDelegate(delegate()
        {
            showSnail = false;
          MGameManager.useProp(tempItem.pcc);
            MGameManager.stopDetect();
            showRole(tempItem.pcc);
        }));
        tipscrollview_widget.gameObject.SetActive(true);
        // The border is placed once immediately, so it is correct before the first Update runs.
        showSnialArrowAndBorder();
    }
    /// <summary>提示放置蜗牛
    /// 
    /// </summary>
    /// <param name="mpccm"></param>
    public void showRole(PropCardConfigModel mpccm)
    {
        resetTrigger();
        // The nearest rival is the snail's target, however far it stands.
        float temp = float.MaxValue;
        // Roles for which isMyself is true are skipped. Ties keep the first role found because the
        // test is a strict less-than. With no other roles, curRole keeps its previous value.
        foreach (var item in MGameManager.dic_roles)
        {
            if (Utils.isMyself(item.Value.playerId))
            {
                continue;
            }
            float tepdate = Vector3.Distance(item.Value.transform.position, MGameManager.dic_roles[GlobalController.myInfo.Id].transform.position);
            if (tepdate < temp)
            {
                temp = tepdate;
                curRole = item.Value;
            }
        }
        trigger_border.onClick.Add(new EventDelegate(delegate()
        {
            isshowRole = false;
            RayCastEventArgs rce = new RayCastEventArgs();
            rce.hitObj = curRole.gameObject;
            rce.pccm = mpccm;
            MGameManager.rcu_hitTargetEvent(null, rce);
            hideTutorial();
            scc.ls_currentShowScartch[0].enableScartch();
            texture_shadow.GetComponent<Collider>().enabled = true;
            trigger_shadow.GetComponent<Collider>().enabled = true;
        }));
        // Update now frames curRole every frame until the click clears isshowRole.
        isshowRole = true;
        texture_shadow.GetComponent<Collider>().enabled = false;
        trigger_shadow.GetComponent<Collider>().enabled = false;
    }
    #endregion
    #region 第七回合提示自身玩家受到道具攻击
    /// <summary>
    /// 提示老千卡时放自己
    /// </summary>
    void showtipConman()
    {
        showTutorial();
        // Full alpha undoes the near-invisible border left by the snail step.
        trigger_border.GetComponent<UIWidget>().color = new Color32(255, 255, 255, 255);
        scc.ls_currentShowScartch[0].disableScratch();
        MyPropItem tempItem = MGameManager.myPropItemsController.ls_myProps.Where(item => item.pcc.Id == "conmanCard").FirstOrDefault();
               UIWidget widget = tempItem.GetComponent<UIWidget>();
               show(widget, true, null, "[FFD700]使用老千卡[-]可以随意选择一个数字", delegate
               {
                   trigger_border.onClick.Add(new EventDelegate(delegate()
                   {
                       MGameManager.useProp(tempItem.pcc);
                       MGameManager.stopDetect();
                       showMyself(tempItem.pcc);
                   }));
               }, trigger_border, 100);
    }
    void showMyself(PropCardConfigModel mppcm)
    {
                resetTrigger();
        // The border is made nearly invisible again while the player's own role is framed.
        // isshowRole stays set until showNum clears it.
        trigger_border.GetComponent<UIWidget>().color = new Color32(255, 255, 255, 1);
        curRole = MGameManager.dic_roles[GlobalController.myInfo.Id];
                 isshowRole = true;
        trigger_border.onClick.Add(new EventDelegate(delegate()
                    {
                        RayCastEventArgs elce = new RayCastEventArgs();
                        elce.hitObj = curRole.gameObject;
                        elce.pccm = mppcm;
                        MGameManager.rcu_hitTargetEvent(null, elce);
                    }));      
    }
    #endregion
    /// <summary>提示遭遇数字
    /// 
    /// </summary>
    void showNum()
    {
        // This ends the own-role framing started by showMyself and restores full border alpha.
        isshowRole = false;
        trigger_border.GetComponent<UIWidget>().color = new Color32(255, 255, 255, 255);
        show(mshowNum.GetComponent<UIWidget>(), true, null, "这次我们使用[FFD700]数字4[-],可以遭遇对方玩家", delegate
        {
            trigger_border.onClick.Add(new EventDelegate(mshowNum.useNum));
            trigger_border.onClick.Add(new EventDelegate(hideTutorial));
        },
            trigger_border, 100);
    }

    /// <summary> 提示选择玩家做事件
    /// 
    /// </summary>
    void showUseChoose()
    {
        showTutorial();
        trigger_border.GetComponent<UIWidget>().color = new Color32(255, 255, 255, 255);
        // This picks the first choice whose Id is not "otherback1". It would be null if every
        // choice had that Id.
        ChooseItem widgetItem = MGameManager.chooseItemsController.ls_chooseItems.Where(item => item.ccm.Id != "otherback1").FirstOrDefault();
        UIWidget widget = widgetItem.GetComponentInChildren<UIWidget>();
        show(widget, true, null, "遭遇玩家时[FFD700]可以选择一个事件[-]让玩家执行", delegate
        {
            trigger_border.onClick.Add(new EventDelegate(widgetItem.useChoose));
            trigger_border.onClick.Add(new EventDelegate(hideTutorial));
        },trigger_border, 100);
    }
    /// <summary>
    /// 遭遇路障提示
    /// </summary>
    private void showMeetBlock(Way way)
    {
        showTutorial();
        string mstr=string.Empty;
        // Only "bcar" and "btiger" have text. Any other block id shows an empty description.
        if (way.wayBlock.id=="bcar")
        {
         mstr="行走时有可能会[FFD700]遭遇路障[-],路障分为[FFD700]好路障[-]和[FFD700]坏路障[-],当前[FFD700]遭遇汽车,继续行走4步[-],[FFD700]点击任意处[-]继续";
        }
        if (way.wayBlock.id == "btiger")
        {
          mstr="遭遇老虎,[FFD700]后退4步[-],[FFD700]点击任意处[-]继续";
          // Meeting the tiger stores "ok" under Flag.isGameurorial in PlayerPrefs.
          UnityEngine.PlayerPrefs.SetString(Flag.isGameurorial, "ok");
        }
        // No target is passed, so there is no border or arrow, and the description is placed at a
        // fixed spot. The handlers go on trigger_shadow, so a click anywhere continues. The click
        // then hides the tip, removes the block, and resumes the stored move.
        show(null, false, new Vector3(-425, 333, 0), mstr, delegate
        {
            trigger_shadow.onClick.Add(new EventDelegate(hideTutorial));
            trigger_shadow.onClick.Add(new EventDelegate(way.destoryBlock));
            trigger_shadow.onClick.Add(new EventDelegate(delegate()
            {
                MGameManager.msoundDelayMove(msgMove);
            }));
        }, trigger_shadow, 100);
    }
    /// <summary>提示点击的角色
    /// 
    /// </summary>
    private void mShowRole()
    {
        Vector3 temp = Utils.WorldToUI(curRole.transform.position);
        string tempstr = string.Empty;
        if (Utils.isMyself(curRole.playerId))
        {
            tempstr = "[FFD700]点击自身角色[-]";
        }
        else
        {
            tempstr = "[FFD700]点击玩家[-]";
        }
        // The role's world position is mapped to UI space and framed with a 200 by 200 box. The
        // prompt changes depending on whether the role is the player's own.
        init(temp, new Vector2(200, 200), true, new Vector3(520, 178, 0), tempstr, (byte)100);
    }

    #region 辅助函数
    void GameTurorial_confirmCardEvent(object sender, EventArgs e)
    {
        ScratchCard tempCard = sender as ScratchCard;
        // The handler unsubscribes itself so that later confirms on this card do not close the
        // tutorial again.
        tempCard.confirmCardEvent -= GameTurorial_confirmCardEvent;
        hideTutorial();    
    }
    /// <summary>隐藏提示
    /// 
    /// </summary>
    public void hideTutorial()
    {

        panel1.gameObject.SetActive(false);
        panel2.gameObject.SetActive(false);
        panel3.gameObject.SetActive(false);
    }
    /// <summary>显示提示
    /// 
    /// </summary>
    void showTutorial()
    {

        panel1.gameObject.SetActive(true);
        panel2.gameObject.SetActive(true);
        panel3.gameObject.SetActive(true);
    }
    void show(UIWidget widget_target, bool showArrow, Vector3? desPos, string des, System.Action action, UIEventTrigger trigger, byte aplha = 255)
    {
        #region
        // Earlier stages' handlers are cleared first, so the restore handler below is always the
        // first one queued.
        resetTrigger();
        Transform orgiParent=null;
        if (widget_target != null)
        {
            orgiParent = widget_target.transform.parent;
            // The target is moved under panel2 so it draws above the shadow. Toggling it inactive
            // and then active makes NGUI re-register the widget with its new panel. On click, the
            // first queued handler puts it back under its old parent.
            widget_target.transform.parent = panel2.transform;
            widget_target.gameObject.SetActive(false);
            widget_target.gameObject.SetActive(true);
        }
        init(widget_target, showArrow, desPos, des, aplha);
        
        #endregion

        if (widget_target != null)
        {
            trigger.onClick.Add(new EventDelegate(delegate()
            {
                widget_target.transform.parent = orgiParent;
                widget_target.gameObject.SetActive(false); widget_target.gameObject.SetActive(true);
            }));
        }
        // The action runs last, so the handlers it adds run after the parent is restored.
        action();
    }
    void init(Vector3? targetPos, Vector2? targetWidth, bool showArrow, Vector3? desPos, string des, byte aplha = 255)
    {
        // Shadow alpha defaults to 255, while most stages pass 100 for a lighter dim. showArrow
        // must be false when targetPos is null, because the arrow branch reads targetPos.Value.
        texture_shadow.color = new Color32(255, 255, 255, aplha);

        sprtie_border.gameObject.SetActive(targetPos.HasValue);
        float width = 0;
        float height = 0;
        if (targetPos.HasValue)
        {
            sprtie_border.transform.position = targetPos.Value;
            sprtie_border.width = (int)targetWidth.Value.x;
            sprtie_border.height = (int)targetWidth.Value.y;
        }

        sprite_arrows.gameObject.SetActive(showArrow);
        if (showArrow == true)
        {
            // width and height stay 0 in this overload, so the arrow is offset by offsetX and
            // offsetY alone. For example, with offsetX 0.3 the arrow sits at -1.7 for a target at
            // x -2 and at 1.7 for a target at x 2, always on the centre side.
            x = targetPos.Value.x <= 0
                ? targetPos.Value.x + offsetX + (width * 0.5f)
                : targetPos.Value.x - offsetX - (width * 0.5f);
            y = targetPos.Value.y <= 0
                ? targetPos.Value.y + offsetY + (height * 0.5f)
                : targetPos.Value.y - offsetY - (height * 0.5f);
            sprite_arrows.position = new Vector3(x, y, sprite_arrows.position.z);
            Vector3 forward = sprite_arrows.position - targetPos.Value;
            
            // The arrow looks from the target toward itself with screen-forward as up. Zeroing the
            // quaternion's x and y leaves only the turn around z, so it rotates flat on the
            // screen.
            Quaternion quaternion = Quaternion.LookRotation(forward, Vector3.forward);
            quaternion.x = 0;
            quaternion.y = 0;
            sprite_arrows.transform.rotation = quaternion;
        }
        if (desPos.HasValue == true)
        {
            // desPos is a local position, unlike the world positions used for the border and
            // arrow.
            sprtie_des.localPosition = desPos.Value;
        }
        label_des.text = des;
    }
    /// <summary>
    /// showArrow must be false when widget_border is null, because the arrow branch reads the
    /// widget's transform.
    /// </summary>
    void init(UIWidget widget_border, bool showArrow, Vector3? desPos, string des, byte aplha = 255)
    {
        texture_shadow.color = new Color32(255, 255, 255, aplha);

        sprtie_border.gameObject.SetActive(widget_border != null);
        float width = 0;
        float height = 0;
        if (widget_border != null)
        {
            sprtie_border.transform.position = widget_border.transform.position;
            sprtie_border.width = widget_border.width;
            sprtie_border.height = widget_border.height;
            ////移动相关
            width = widget_border.worldCorners[2].x - widget_border.worldCorners[1].x;
            height = widget_border.worldCorners[1].y - widget_border.worldCorners[0].y;
            // The description is set beside the widget, on the screen-centre side, by offsetX1
            // plus half the width. Vertically it uses offsetY1 alone. A desPos given below
            // replaces this placement.
            x1 = widget_border.transform.position.x <= 0
                ? widget_border.transform.position.x + offsetX1 + (width * 0.5f)
                : widget_border.transform.position.x - offsetX1 - (width * 0.5f);
            y1 = widget_border.transform.position.y <= 0
                ? widget_border.transform.position.y + offsetY1
                : widget_border.transform.position.y - offsetY1;
            sprtie_des.position = new Vector3(x1, y1, sprtie_des.position.z);
        }
        sprite_arrows.gameObject.SetActive(showArrow);
        if (showArrow == true)
        {
            // For example, a widget at x 1.0 that is 0.4 wide, with offsetX 0.2, puts the arrow at
            // 1.0 - 0.2 - 0.2 = 0.6, just clear of the widget's edge.
            x = widget_border.transform.position.x <= 0
                ? widget_border.transform.position.x + offsetX + (width * 0.5f)
                : widget_border.transform.position.x - offsetX - (width * 0.5f);
            y = widget_border.transform.position.y <= 0
                ? widget_border.transform.position.y + offsetY + (height * 0.5f)
                : widget_border.transform.position.y - offsetY - (height * 0.5f);
            sprite_arrows.position = new Vector3(x, y, sprite_arrows.position.z);
            Vector3 forward = sprite_arrows.position - widget_border.transform.position;
            Quaternion quaternion = Quaternion.LookRotation(forward, Vector3.forward);
            quaternion.x = 0;
            quaternion.y = 0;
            sprite_arrows.transform.rotation = quaternion;
        }
        if (desPos.HasValue == true)
        {
            sprtie_des.localPosition = desPos.Value;
        }
        label_des.text = des;
    }
    void resetTrigger()
    {
        trigger_shadow.onClick.Clear();
        trigger_border.onClick.Clear();
    }
    #endregion
}
