/*
 * Manages the room's seats and its begin/prepare button. init passes each role to its PlayerItem.
 * Ready, leader and join updates go to single items. initBtn then picks the button sprites and
 * enabled state for the local player: the leader sees begin, others see prepare or cancel.
 * canStartGame reads that state back, so initBtn must run after any seat change that should affect
 * it.
 */
using UnityEngine;
using System.Linq;

public class PlayerItemsController : MonoBehaviour
{
    public enum operateState
    {
        None,
        WaitingResponse,
        Complete
    }

    public PlayerItem[] playItems;
    public RolePlayerInfo[] roleInfos;
    public UIButton btn_beginPrepare;

    public string beginspriteName1;
    public string beginspriteName2;

    public string preparespriteName1;
    public string preparespriteName2;

    public string cancelPSpriteName1;
    public string cancelPSpriteName2;

    private operateState moperateState;
    /// <summary>
    /// Setting the same state again does nothing. Waiting for a response disables the button, and
    /// the other two states enable it.
    /// </summary>
    public operateState MoperateState
    {
        get
        {
            return moperateState;
        }
        set
        {
            if (moperateState == value)
            {
                return;
            }
            moperateState = value;
            switch (moperateState)
            {
                case operateState.None:
                    this.btn_beginPrepare.isEnabled = true;
                    break;
                case operateState.WaitingResponse:
                    this.btn_beginPrepare.isEnabled = false;
                    break;
                case operateState.Complete:
                    this.btn_beginPrepare.isEnabled = true;
                    break;
            }
        }
    }

    public void sendBeginGame(int roomId)
    {
        MoperateState = operateState.WaitingResponse;
        MSGSend.sendMSGReqBeginGame();
    }

    /// <summary>
    /// playItems must be at least as long as roleInfos. Seats beyond it keep their previous state.
    /// </summary>
    public void init(RolePlayerInfo[] roleInfos)
    {
        this.roleInfos = roleInfos;
         
            for (int i = 0; i < roleInfos.Length; i++)
            {
                playItems[i].initRole(roleInfos[i]);
            }

        initBtn();
    }

    public void reset()
    {
        foreach (var item in playItems)
        {
            item.reset();
        }
    }

    /// <summary>
    /// A matching, initialized seat must exist for playerId, or the lookup yields null and the call
    /// throws. The button is refreshed afterwards.
    /// </summary>
    public void initReadyState(string playerId, bool isPrepare)
    {
        var playItem = playItems.Where(item=>item.roleInfo != null && item.roleInfo.PlayerID==playerId).FirstOrDefault();
        playItem.initReadyState(isPrepare);
        initBtn();
    }

    /// <summary>
    /// An index outside the array leaves no seat marked as leader.
    /// </summary>
    public void updateLeaderState(int index)
    {
        for (int i = 0; i < playItems.Length; i++)
        {
            if (i == index)
            {
                playItems[i].IsLeader = true;
            }
            else
            {
                playItems[i].IsLeader = false;
            }
        }
    }

    public void updatePrepareState(int index, bool isPrepare)
    {
        playItems[index].IsPrepare = isPrepare;
    }

    public void addAPlayer(RolePlayerInfo roleInfo, int index)
    {
        playItems[index].initRole(roleInfo);
    }

    /// <summary>
    /// The roleInfos entries are the same objects init passed to initRole, so a change made through
    /// PlayerItem.initReadyState shows up here. The local player must be present.
    /// </summary>
    public bool isPrepare()
    {
        
        var role = roleInfos.Where(item=>item.PlayerID==GlobalController.myInfo.Id).FirstOrDefault();
        return role.IsPrepare;
    }

    public void removeAPlayer(int index)
    {

    }

    public PlayerItem getMyPlayerItem()
    {
        return getPlayerItem(GlobalController.myInfo.Id);
    }

    public PlayerItem getPlayerItem(string playerId)
    {
        return playItems.Where(item=>item.roleInfo != null && item.roleInfo.PlayerID==playerId).FirstOrDefault();
    }

    /// <summary>
    /// The leader's button is enabled only when every seat has a player and every non-leader is
    /// prepared. For example, four seats with one empty, or one unprepared guest, disable it.
    /// Non-leaders can always press prepare or cancel.
    /// </summary>
    public void initBtn()
    {
        PlayerItem playItem = getMyPlayerItem();
        if (playItem.IsLeader)
        {
            btn_beginPrepare.normalSprite = beginspriteName1;
            btn_beginPrepare.pressedSprite = beginspriteName2;
        }
        else
        {
            btn_beginPrepare.normalSprite = !playItem.IsPrepare ? preparespriteName1 : cancelPSpriteName1;
            btn_beginPrepare.pressedSprite = !playItem.IsPrepare ? preparespriteName2 : cancelPSpriteName2;
        }

        if (playItem.IsLeader)
        {
            bool isPrepare = true;
            foreach (var item in playItems)
            {
                if (item.roleInfo == null || string.IsNullOrEmpty(item.roleInfo.PlayerID))
                {
                    isPrepare = false;
                    break;
                }

                if (!item.IsLeader && !item.IsPrepare)
                {
                    isPrepare = false;
                    break;
                }
            }

            btn_beginPrepare.isEnabled = isPrepare;
        }
        else
        {
            this.btn_beginPrepare.isEnabled = true;
        }



    }

    /// <summary>
    /// True only when the button shows the leader's begin sprite and is enabled, which is the state
    /// initBtn sets.
    /// </summary>
    public bool canStartGame()
    {
        if (btn_beginPrepare.normalSprite == beginspriteName1 && btn_beginPrepare.isEnabled)
        {
            return true;
        }
        return false;
    }
}
