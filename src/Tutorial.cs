/*
 * Runs step-by-step guidance for new players. Each step moves a target widget under panel2, frames
 * it with sprtie_border, places an arrow and a description beside it, and wires the follow-up
 * actions onto trigger_border or trigger_shadow. Clicking the trigger puts the widget back under
 * its original parent and runs the follow-ups, and one of them starts the next step. The hall
 * chain goes player info, role detail, room list, single play, map choice, mode, create room and
 * begin game. A separate chain runs from showDress to tipDress for dressing. PlayerPrefs flags
 * record that each chain was reached.
 */
using UnityEngine;
using System;
using DG.Tweening;
public class Tutorial : MonoBehaviour
{
    #region 字段
    public Transform sprite_arrows;
    public UISprite sprtie_border;
    public Transform sprtie_des;
    public UILabel label_des;
    public UITexture texture_shadow;

    public UIEventTrigger trigger_border;
    public UIEventTrigger trigger_shadow;

    /// <summary>
    /// offsetX and offsetY place the arrow, and offsetX1 and offsetY1 place the description,
    /// relative to the target's edges. Their direction depends on which side of world zero the
    /// target sits; see init.
    /// </summary>
    public float offsetX;
    public float offsetY;
    public float offsetX1;
    public float offsetY1;
    /// <summary>
    /// Last computed world positions: x and y for the arrow, x1 and y1 for the description.
    /// </summary>
    private float x;
    private float y;
    private float x1;
    private float y1;

    /// <summary>
    /// The three panels that make up the overlay; they are always shown or hidden together.
    /// </summary>
    public UIPanel panel1;
    public UIPanel panel2;
    public UIPanel panel3;

    public RoleRotateController rrc;
    public UIWidget widget_pii;

    public ShowDetailController sdc;
    public Transform detialInfoTrigger;

    public UIWidget widget_roomList;
    public UIPanel roomPanel;

    public UIWidget widget_createSingle;
    public HallController hallController;

    public UIWidget widget_rchoosemap;
    public MapItemsController mapItemsController;

    public UIWidget widget_lchoosemap;
    public UIWidget widget_surmode;

    public UIWidget widget_createRoom;
    public CreateRoomController crc;

    public UIWidget widget_beginGame;
    public InRoomController irc;

    public UIWidget widget_dress;
    public ContentController cc;
    public UIGrid dress_grid;
	#endregion
	#region 面板切换
	private void showTutorial()
    {
        panel1.gameObject.SetActive(true);
        panel2.gameObject.SetActive(true);
        panel3.gameObject.SetActive(true);
    }
    private void hideTutorial()
    {
        panel1.gameObject.SetActive(false);
        panel2.gameObject.SetActive(false);
        panel3.gameObject.SetActive(false);
    }
	#endregion
	#region 文字方法
	/// <param name="action">要执行的方法,并会将UIEventTrigger默认监听到方法上</param>
	private void show(UIWidget widget_target, bool showArrow, Vector3? desPos, string des, Action action, UIEventTrigger trigger)
    {
        // Removes the previous step's listeners so they cannot fire again in this step.
        resetTrigger();
        Transform orgiParent = null;
        if (widget_target != null)
        {
            orgiParent = widget_target.transform.parent;
            widget_target.transform.parent = panel2.transform;
            // Turning the widget off and on again makes NGUI re-evaluate which panel draws it
            // after the parent change.
            widget_target.gameObject.SetActive(false);
            widget_target.gameObject.SetActive(true);
        }
        init(widget_target, showArrow, desPos, des);
        if (widget_target != null)
        {
            // Captures orgiParent, so the widget goes back where it was before this step moved it.
            trigger.onClick.Add(new EventDelegate(()=> {
                widget_target.transform.parent = orgiParent;
                widget_target.gameObject.SetActive(false);
                widget_target.gameObject.SetActive(true);
            }));
        }
        action();
    }

    /// <summary>
    /// Entry point of the hall chain. A frame click shows the role through rrc.show and moves on to
    /// showRoleDetail.
    /// </summary>
    public void showPlayerInfo()
    {
        showTutorial();
        show(widget_pii,true ,  null, "欢迎来到开心刮刮乐,现在由小开为你做新手指导,这是[FFD700]玩家信息面板[-],玩家的装扮和信息都在这显示", ()=> {
            widget_pii.transform.localPosition = new Vector3(widget_pii.transform.localPosition.x, widget_pii.transform.localPosition.y, 0);
            trigger_border.onClick.Add(new EventDelegate(rrc.show));
            trigger_border.onClick.Add(new EventDelegate(showRoleDetail));
            trigger_border.onClick.Add(new EventDelegate(() => {
                widget_pii.transform.localPosition = new Vector3(widget_pii.transform.localPosition.x, widget_pii.transform.localPosition.y, 0);
            }));
        },trigger_border);
    }
    /// <summary>
    /// Text-only step at a fixed local description position. No frame or arrow is shown, and the
    /// step advances on a click of the shadow.
    /// </summary>
    public void showRoleDetail()
    {
        widget_pii.transform.localPosition = new Vector3(widget_pii.transform.localPosition.x, widget_pii.transform.localPosition.y, 0);
        show(null, false, new Vector3(-608, 212, 0), "可以[FFD700]←[-]或者[FFD700]→[-]旋转角色.点击[FFD700]空白处[-]关闭", () =>
        {
            // detialInfoTrigger is moved under this object for the step. A shadow click returns it
            // to originParent, hides sdc and continues to showRoomList.
            Transform originParent = detialInfoTrigger.parent;
            detialInfoTrigger.parent = this.transform;
            trigger_shadow.onClick.Add(new EventDelegate(sdc.hide));
            trigger_shadow.onClick.Add(new EventDelegate(() =>
            {
                detialInfoTrigger.parent = originParent;
            }));
            trigger_shadow.onClick.Add(new EventDelegate(showRoomList));
        }, trigger_shadow);
    }
    public void  showRoomList()
    {
        // Saves the depth before it is raised to 90 below, so the frame-click listener can restore
        // the original value.
        int depth = roomPanel.depth;
        show(widget_roomList,false,null,"这是当前大厅的[FFD700]房间列表[-],点击房间即可加入对应房间,我们暂时先不加入,[FFD700]点击[-]关闭",delegate () {
            // The hall tutorial flag is written as soon as this step opens, so it counts as done
            // even if the later steps are never finished.
            PlayerPrefs.SetString(Flag.isHallTurorial, "ok");
            trigger_border.onClick.Add(new EventDelegate(() => { showCreateSingle();
                roomPanel.depth = depth;
            }));
        },trigger_border);
        roomPanel.depth = 90;
    }
    public void showCreateSingle()
    {
        showTutorial();
        // A frame click first switches the hall to single-player room creation, then shows the map
        // step.
        show(widget_createSingle, true, null, "点击[FFD700]人机对战[-],我们先和AI对战一把.", () => { trigger_border.onClick.Add(new EventDelegate(hallController.toSingleCreatingRoom));trigger_border.onClick.Add(new EventDelegate(showChooseMapRight)); }, trigger_border);
    }

	public void showChooseMapRight()
	{
		show(widget_rchoosemap, true, null, "这里可以选择游戏地图,点击[FFD700]选择下一张地图[-].", () =>
		{
			// A frame click calls mapItemsController.leftMove, which the step text presents as
			// choosing the next map.
			trigger_border.onClick.Add(new EventDelegate(mapItemsController.leftMove));
			trigger_border.onClick.Add(new EventDelegate(showSurMode));
		}, trigger_border);

	}

	public void showSurMode()
	{
		show(widget_surmode, true, null, "当前游戏模式[FFD700]生存模式[-].", () =>
		{
			trigger_border.onClick.Add(new EventDelegate(showCreateRoom));
		},trigger_border);
	}

    public void showCreateRoom()
    {
        show(widget_createRoom, true, null, "点击[FFD700]创建房间[-]", () =>
        {
            trigger_border.onClick.Add(new EventDelegate(crc.createRoom));
            trigger_border.onClick.Add(new EventDelegate(beginGame));
        },trigger_border);
    }

    /// <summary>
    /// Last hall step. A click sends the prepare change through irc, and no further step is
    /// chained.
    /// </summary>
    public void beginGame()
    {
        show(widget_beginGame,true,null,"所有玩家准备好后便可以[FFD700]开始游戏[-]",()=> {
            trigger_border.onClick.Add(new EventDelegate(irc.sendChangePrepare));
        },trigger_border);
    }

    /// <summary>
    /// Entry point of the dress chain. A frame click opens the content through cc.showContent, then
    /// tipDress runs.
    /// </summary>
    public void showDress()
    {
        showTutorial();
        show(widget_dress, true, null, "恭喜你,获得系统随机赠送一套3天试用的装扮,[FFD700]点击进入装扮面板[-]", () =>{
            trigger_border.onClick.Add(new EventDelegate(cc.showContent));
            trigger_border.onClick.Add(new EventDelegate(tipDress));
        },trigger_border);
    }
    public void tipDress()
    {
        // Targets the first child of dress_grid. The grid must already hold a PackageItem by the
        // time the previous click reaches here, or indexing the empty list throws.
        PackageItem pi = dress_grid.GetChildList()[0].GetComponent<PackageItem>();
        UIWidget target = pi.sprite_motion;
        show(target, true, null, "[FFD700]点击装扮[-]", () => {
            trigger_border.onClick.Add(new EventDelegate(() => {
                // Operates the item, hides all three panels and records the dress tutorial flag,
                // ending the chain.
                pi.operate();hideTutorial();
                PlayerPrefs.SetString(Flag.isDressTurorial, "ok");
            }));
        },trigger_border);
    }
	#endregion
	#region 内部方法
	private void resetTrigger()
    {
        trigger_shadow.onClick.Clear();
        trigger_border.onClick.Clear();
    }
    /// <summary>
    /// Places the frame, arrow and text from explicit local values; the frame size is truncated to
    /// whole units.
    /// </summary>
    private void init(Vector3 borderPos, Vector2 borderSize, Vector3 arrowPos, Vector3 arrowRotate, Vector3 desPos, string des)
    {
        sprtie_border.transform.localPosition = borderPos;
        sprtie_border.width = (int)borderSize.x;
        sprtie_border.height = (int)borderSize.y;
        sprite_arrows.localPosition = arrowPos;
        sprite_arrows.localEulerAngles = arrowRotate;
        sprtie_des.localPosition = desPos;
        label_des.text = des;
    }
    /// <summary>
    /// Frames widget_border and places the description and arrow beside it. wSize and hSize are the
    /// widget's world width and height, taken from NGUI's corner order (bottom-left, top-left,
    /// top-right, bottom-right). The horizontal side is chosen by the sign of the widget's world x,
    /// and the vertical side by the sign of its world y.
    /// </summary>
    private void init(UIWidget widget_border, bool showArrow,  Vector3? desPos, string des)
    {
        // The frame is hidden for text-only steps where no widget is given.
        sprtie_border.gameObject.SetActive(widget_border != null);
        float wSize = 0;
        float hSize = 0;
        if(widget_border != null)
        {
            sprtie_border.transform.position = widget_border.transform.position;
            sprtie_border.width = widget_border.width;
            sprtie_border.height = widget_border.height;
            wSize = widget_border.worldCorners[2].x - widget_border.worldCorners[1].x;
            hSize = widget_border.worldCorners[1].y - widget_border.worldCorners[0].y;
            // Example: at world x -0.5 with wSize 0.2 and offsetX1 0.1, x1 = -0.5 + 0.1 + 0.1 =
            // -0.3. That is offsetX1 past the widget's right edge. At x 0.5 the description goes
            // offsetX1 past the left edge instead.
            x1 = widget_border.transform.position.x <= 0? widget_border.transform.position.x + offsetX1 + wSize * 0.5f :widget_border.transform.position.x - offsetX1 - wSize * 0.5f;
            y1 = widget_border.transform.position.y <= 0 ? widget_border.transform.position.y - offsetY1 : widget_border.transform.position.y + offsetY1;
            sprtie_des.position = new Vector3(x1, y1, sprtie_des.position.z);
        }

        sprite_arrows.gameObject.SetActive(showArrow);
        if (showArrow)
        {
            x = widget_border.transform.position.x <= 0 ? widget_border.transform.position.x + offsetX + wSize * 0.5f : widget_border.transform.position.x - offsetX - wSize * 0.5f;
            // At y <= 0 the arrow sits offsetY below the widget's bottom edge; otherwise it sits
            // offsetY above the top edge.
            y = widget_border.transform.position.y <= 0 ? widget_border.transform.position.y - offsetY - hSize * 0.5f : widget_border.transform.position.y + offsetY + hSize * 0.5f;
            sprite_arrows.position = new Vector3(x, y, sprite_arrows.position.z);
            Vector3 direction = sprite_arrows.position - widget_border.transform.position;
            // LookRotation uses the world forward axis as its up hint. Zeroing x and y then leaves
            // only the w and z parts, a turn about the z axis, so the arrow turns only within the
            // screen plane, along the line from the widget to the arrow.
            Quaternion target = Quaternion.LookRotation(direction, Vector3.forward);
            target.x = 0;
            target.y = 0;
            sprite_arrows.transform.rotation = target;
        }
        // An explicit desPos replaces any computed description position, in local coordinates.
        if(desPos != null)
        {
            sprtie_des.localPosition = desPos.Value;
        }
        label_des.text = des;
    }
#endregion

}
