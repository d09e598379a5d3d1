/*
 * Unity component that drives the in-game HUD: round, mode, multiplier and money labels, one item
 * for each player, a turn countdown, the trusteeship toggle, mute and a zoom tween. init reads
 * GlobalController.gameInfo, records each player item's starting position, and fills the items.
 * orderPlayer later tweens the items into those recorded slots in turn order. initTimer must run
 * before any start or restart, because it wires the countdown label and the tick handler that
 * sends the timeout message. Awake registers the trusteeship response handler, which updates the
 * player items and this object's trusteeship state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TcpLabCommon;
using System.IO;
using ProtoBuf;

public class GameInfoController : MonoBehaviour {

    public UILabel label_circle;

    /// <summary>
    /// Round number stored by startTimer and reStartTimer, and read by the timeout message and the
    /// buff calls.
    /// </summary>
    public int circle = 1;
    public UILabel label_gameMode;

    public UILabel label_times;

    public UILabel label_money;
    public UIButton btn_zoom;

    public UISprite sprite_myselftrusteeShip;

    public List<GamePlayerInfoItem> ls_players = new List<GamePlayerInfoItem>();

    /// <summary>
    /// Filled by orderPlayer in turn order; getFirstPlayerId and getLastPlayerId read its ends.
    /// </summary>
    public List<string> ls_orderedPlayerId = new List<string>();

    public TimeManager timeManager;

    public GameManager gameManager;

    private GamePlayerInfoItem currentGamePlayerInfoItem;

    public MSGType msgType;

    /// <summary>
    /// Stored with the message type so the timeout message sent on tick names the step that ran
    /// out.
    /// </summary>
    public string timeoutId;

    public string playerId;

    /// <summary>
    /// Starting local positions of the player items, in list order, captured by init and used as
    /// the target slots in orderPlayer.
    /// </summary>
    private List<Vector3> ls_pos = new List<Vector3>();

    public GamePlayerInfoItem CurrentGamePlayerInfoItem
    {
        // Switching the current player clears the old item's IsCurrent flag and stops the running
        // countdown before marking the new item.
        set
        {
            if (currentGamePlayerInfoItem != null)
            {
                currentGamePlayerInfoItem.IsCurrent = false;
                stopTimer();
            }
            currentGamePlayerInfoItem = value;
            currentGamePlayerInfoItem.IsCurrent = true;
        }
        get
        {
            return currentGamePlayerInfoItem;
        }
    }

    public TweenPosition tp;

    public UIButton btn_trusteeship;
    public UIButton btn_setting;

    /// <summary>
    /// Buttons and trusteeship flag that the trusteeship request and its response read and change.
    /// </summary>
    public float detailCircle;

    public UILabel label_count;
    public TimerUtils timeTimer;

    public UISprite spriteSound;

    private bool isTrusteeship;
    public bool IsTrusteeship
    {
        get
        {
            return isTrusteeship;
        }
        set
        {
            isTrusteeship = value;
        }
    }

    public bool isZoomIn;
  

   
    /// <summary>
    /// Calling init again appends the positions once more, but orderPlayer reads only the first
    /// entries by index. Only as many player items as there are players in gameInfo are shown and
    /// filled.
    /// </summary>
    public void init()
    {
        for (int i = 0; i < ls_players.Count; i++)
        {
            ls_pos.Add(ls_players[i].transform.localPosition);
        }

        label_circle.text = 1 + "";
        label_gameMode.text = GameConfig.getNameByGameMode(GlobalController.gameInfo.GameMode);
        label_times.text = 1 + "";
        label_money.text = GlobalController.myInfo.Money + "";  
        for (int i = 0; i < GlobalController.gameInfo.PlayInfos.Length; i++)
		{
            ls_players[i].gameObject.SetActive(true);
            ls_players[i].init(GlobalController.gameInfo.PlayInfos[i]);    
        }
    }

    /// <summary>
    /// The message is built before stopTimer runs, because stopTimer resets msgType to MSGScratch.
    /// If the player who ran out of time is the local player, the game manager goes back to
    /// Waiting.
    /// </summary>
    private void timeTimer_tick()
    {
        TimeOutInfo tinfo = new TimeOutInfo()
        {
            curCircle = circle,
            mType = msgType,
            timeoutId = timeoutId,
            playerId = CurrentGamePlayerInfoItem.roleInfo.PlayerID,
        };
        MSGSend.sendMSGPlayerTimeOut(tinfo);
        stopTimer();
        if (Utils.isMyself(CurrentGamePlayerInfoItem.roleInfo.PlayerID))
        {
            gameManager.MState = GameManager.State.Waiting;
        }
    }

    public void initTimer()
    {
        timeTimer.triggerAction = () =>
        {
            // Shows the remaining time as whole seconds, truncated.
            label_count.text = ((int)timeTimer.RemainingTime).ToString();
        };
        timeTimer.tick = timeTimer_tick;
        timeTimer.F_TriggerTime = Flag.timeoutTime;
    }

    public void startTimer(MSGType msgType, string timeoutId, int circle)
    {
        this.msgType = msgType;
        this.timeoutId = timeoutId;
        this.circle = circle;
        timeTimer.StartTimer();
    }

    /// <summary>
    /// Also clears the countdown label, so no stale number stays on screen.
    /// </summary>
    public void stopTimer()
    {
        msgType = MSGType.MSGScratch;
        timeTimer.StopAndResetTimer();
        label_count.text = string.Empty;
    }

    public void updateMoney()
    {
        label_money.text = GlobalController.myInfo.Money + "";
    }

    public void updateTimes(float times)
    {
        label_times.GetComponent<Animation>().Play();
        label_times.text = times + "";
    }

    public string getCurTime()
    {
        return label_times.text;
    }

    void Awake()
    {
        NetManager.getInstance().registMsg(MSGType.MSGResTrusteeship, onMSGResTrusteeship);
        if (Flag.isGameTutorial)
        {
            btn_setting.gameObject.SetActive(false);
        }
    }

    public void beginTime()
    {
        timeManager.beginUpdateTime();
    }

    /// <summary>
    /// Players are placed in the dictionary's enumeration order: the i-th entry's player gets its
    /// order value and tweens to slot i in ls_pos over 0.3 seconds. The local TweenPosition is
    /// separate from the zoom field tp, and it destroys itself when finished, so a later call can
    /// add a new one.
    /// </summary>
    public void orderPlayer(Dictionary<string, int> dic_order)
    {
        for (int i = 0; i < dic_order.Count; i++)
        {
            GamePlayerInfoItem gp = ls_players.Where((GamePlayerInfoItem item) => { return item.roleInfo.PlayerID == dic_order.ElementAt(i).Key; }).FirstOrDefault();
            gp.order = dic_order.ElementAt(i).Value;
            ls_orderedPlayerId.Add(gp.roleInfo.PlayerID);
            TweenPosition tp = gp.gameObject.AddComponent<TweenPosition>();
            tp.from = gp.transform.localPosition;
            tp.to = ls_pos[i];
            tp.duration = 0.3f;
            tp.AddOnFinished(() =>
            {
                Destroy(tp);
            });
        }
    }

    public string getFirstPlayerId()
    {
        return ls_orderedPlayerId[0];
    }

    public string getLastPlayerId()
    {
        return ls_orderedPlayerId[ls_orderedPlayerId.Count - 1];
    }

    public void updateCurCirle(int circle)
    {
        // The round label animates only when the round actually changes.
        if (circle != this.circle)
        {
            label_circle.GetComponent<Animation>().Play();
        }
        this.circle = circle;
        label_circle.text = circle + "";
    }

    public void updateBuff(string playerId)
    {
        getGamePlayerInfoItemById(playerId).updateBuff(this.circle);
    }

    public void activeBuff(string playerId)
    {
        getGamePlayerInfoItemById(playerId).activeBuff();
    }

    public void addABuff(string playerId, string buffId)
    {
        getGamePlayerInfoItemById(playerId).addABuff(buffId, playerId, this.circle);
    }

    public void removeABuff(string playerId, string buffId)
    {
        getGamePlayerInfoItemById(playerId).removeABuff(buffId, playerId);
    }

    public bool hasBuff(string playerId, string buffId)
    {
        return getGamePlayerInfoItemById(playerId).hasBuff(buffId);
    }

    void updateTrusteeShip()
    {
        this.IsTrusteeship = !this.IsTrusteeship;
    }

    public void trusteeship()
    {
        btn_trusteeship.isEnabled = false;
        MSGSend.sendMSGReqTrusteeship();
    }

    public void updateRoleTrusteeship(string playerId, bool isTrusteeship)
    {
        getGamePlayerInfoItemById(playerId).updateTrusteeship(isTrusteeship);
    }

    public void roleOffLine(string playerId)
    {
        getGamePlayerInfoItemById(playerId).roleOffLine();
    }

    /// <summary>
    /// Restarts the countdown for the current round and keeps this.circle.
    /// </summary>
    public void reCurPlayerTimeout(MSGType msgType, string timeoutId)
    {
        this.msgType = msgType;
        this.timeoutId = timeoutId;
        reStartTimer(msgType, timeoutId, this.circle);
    }

    /// <summary>
    /// In single-player games this returns before storing anything, so the countdown is not
    /// restarted.
    /// </summary>
    public void reStartTimer(MSGType msgType, string timeoutId, int circle)
    {
        if (gameManager.singalPlayer)
        {
            return;
        }
        this.msgType = msgType;
        this.timeoutId = timeoutId;
        this.circle = circle;
        timeTimer.Restart();
    }

    /// <summary>
    /// Unlike reStartTimer, this has no single-player check.
    /// </summary>
    public void curPlayerTimeout(MSGType msgType, string timeoutId)
    {
        this.msgType = msgType;
        this.timeoutId = timeoutId;
        startTimer(msgType, timeoutId, circle);
    }

    public void setCurrentItemWithOutTimeOut(string playerId)
    {
        GamePlayerInfoItem gpInfo = getGamePlayerInfoItemById(playerId);
        CurrentGamePlayerInfoItem = gpInfo;
    }

    /// <summary>
    /// The player id is ignored; the shared countdown is stopped in all cases.
    /// </summary>
    public void stopTimeout(string playerId)
    {
        stopTimer();
    }

    public void refreshBuffById(string playerId, List<BuffInfo> ls_buffs)
    {
        getGamePlayerInfoItemById(playerId).buffController.refresh(playerId, ls_buffs);
    }

    
    public string getRoleNameByPlayerId(string playerId)
    {
        return getGamePlayerInfoItemById(playerId).roleInfo.Name;
    }

    private GamePlayerInfoItem getGamePlayerInfoItemById(string playerId)
    {
        return ls_players.Where((GamePlayerInfoItem item) => { return item.roleInfo.PlayerID == playerId; }).FirstOrDefault();
    }

    /// <summary>
    /// The button is enabled again whatever the result. A success updates that player's item. When
    /// the response is for the local player, it also swaps the button sprite to the cancel image
    /// while trusteeship is on, shows the indicator and stores the flag.
    /// </summary>
    private void onMSGResTrusteeship(object obj)
    {
        btn_trusteeship.isEnabled = true;
        using (MemoryStream dataStream = obj as MemoryStream)
        {
            MSGResTrusteeship tsInfo = Serializer.Deserialize<MSGResTrusteeship>(dataStream);
            if (tsInfo.msgFlag == "SUCCESS")
            {
                updateRoleTrusteeship(tsInfo.playerId, tsInfo.Trusteeship);
                if (Utils.isMyself(tsInfo.playerId))
                {
                    btn_trusteeship.normalSprite = !tsInfo.Trusteeship ? Flag.trusteeshipNormal : Flag.canceltrusteeshipNormal;
                    sprite_myselftrusteeShip.gameObject.SetActive(tsInfo.Trusteeship);
                    this.IsTrusteeship = tsInfo.Trusteeship;
                }
            }
        }
    }

    public void operateSound()
    {
        // Any nonzero volume mutes to 0, and a volume of 0 is set back to 1. The mute icon is
        // visible while muted.
        AudioListener.volume = AudioListener.volume != 0f ? 0f : 1f;
        spriteSound.gameObject.SetActive(AudioListener.volume == 0);
    }

    public void leaveGame()
    {
        string str = !gameManager.singalPlayer ? Flag.exitGame : Flag.exitGameSingle;
        // On confirm, it loads the hall scene, sends the leave request and clears the current
        // room; cancel does nothing.
        GlobalController.instance.msgBoxUtils.show(() => {
            Utils.asyncToLevel(Flag.HallSceneName);
            MSGSend.sendMSGReqLeaveGame();
            GlobalController.curRoom = null;
        }, () => { 
        
        }, str);
    }

    public void zoomOut()
    {
        if (!isZoomIn)
        {
            return;
        }
        // Keeps the tween's original offset but starts it from wherever the panel sits now.
        // Example: from (0,0,0) and to (0,200,0) give v = (0,-200,0), so a panel at (0,0,0) tweens
        // to (0,200,0). The zoom button is shown only while zoomed in.
        Vector3 v = tp.from - tp.to;
        tp.from = tp.transform.localPosition;
        tp.to = tp.from - v;
        tp.PlayForward();
        isZoomIn = false;
        btn_zoom.gameObject.SetActive(isZoomIn);
    }

    public void zoomIn()
    {
        if (isZoomIn)
        {
            return;
        }
        tp.PlayReverse();
        isZoomIn = true;
        btn_zoom.gameObject.SetActive(isZoomIn);
    }

    public void zoom()
    {
        if (isZoomIn)
        {
            zoomOut();
        }
        else
        {
            zoomIn();
        }
    }
}
