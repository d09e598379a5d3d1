/*
 * Manages the row of seats in the room. init opens as many seats as the room has player entries,
 * fills each one, assigns team bases by game mode and refreshes the shared begin/prepare button.
 * initBtn chooses that button's sprites and enabled state from the local player's seat.
 * canStartGame reads the same state back, so the room owner can start only after initBtn has shown
 * the begin sprites and enabled the button. roleInfos holds the array last passed to init, and the
 * seats hold the same RolePlayerInfo objects.
 */
using System.Linq;
using UnityEngine;

public class NewPlayerItemsController : MonoBehaviour {

    public NewPlayerItem[] playItems;

    public RolePlayerInfo[] roleInfos;

    public enum operateState
    {
        None,
        WaitingResponse,
        Complete
    }

    operateState moperateState;
    /// <summary>
    /// Setting the same value again is ignored; otherwise the button is disabled only while a
    /// response is awaited.
    /// </summary>
    public operateState MoperateState
    {
        get { return moperateState; }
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
                    btn_beginPrepare.isEnabled = true;
			        break;
		        case operateState.WaitingResponse:
                    btn_beginPrepare.isEnabled = false;
			        break;
                case operateState.Complete:
                    btn_beginPrepare.isEnabled = true;
                    break;
            }

        }
    }
    public void sendBeginGame(int roomId)
    {
       
         MoperateState = operateState.WaitingResponse;
      
         MSGSend.sendMSGReqBeginGame();
      
        
    }

    public UIButton btn_beginPrepare;

    public string beginspriteName1;
    public string beginspriteName2;

    public string preparespriteName1;
    public string preparespriteName2;

    public string cancelPSpriteName1;
    public string cancelPSpriteName2;

    public void init(RolePlayerInfo[] roleInfos, Room.GameMode gameMode)
    {
        this.roleInfos = roleInfos;
        //按人数开放每一项
        for (int i = 0; i < playItems.Length; i++)
        {
            // Example: 3 entries and 4 seat items open seats 0 to 2 and hide seat 3.
            if (i < roleInfos.Length)
            {
                playItems[i].IsOpened = true;
            }
            else
            {
                playItems[i].IsOpened = false;
            }
        }
        //初始化每一项
        for (int i = 0; i < roleInfos.Length; i++){
            // A roleInfos array longer than playItems throws IndexOutOfRangeException here.
            playItems[i].initRole(roleInfos[i]);
        }

        //初始化分割线
        switch (gameMode)
        {
            // survival and escape give each seat its own team, numbered from 1.
            case Room.GameMode.survival:
                for (int i = 0; i < playItems.Length; i++)
                {
                    playItems[i].TeamIndex = i+1;
                }
		        break;
	        case Room.GameMode.escape:
                for (int i = 0; i < playItems.Length; i++)
                {
                    playItems[i].TeamIndex = i + 1;
                }
		        break;
	        // Seat 0 gets team 1 and every other seat team 2, so four seats give 1,2,2,2.
	        case Room.GameMode.landlord:
                for (int i = 0; i < playItems.Length; i++)
                {
                    if (i == 0)
                    {
                        playItems[i].TeamIndex = 1;
                    }
                    else
                    {
                        playItems[i].TeamIndex = 2;
                    }
                }
		        break;
	        // The first two seats get team 1 and the rest team 2, so four seats give 1,1,2,2; any
	        // mode not listed keeps the previous TeamIndex values.
	        case Room.GameMode.team:
                for (int i = 0; i < playItems.Length; i++)
                {
                    if (i == 0 || i == 1)
                    {
                        playItems[i].TeamIndex = 1;
                    }
                    else
                    {
                        playItems[i].TeamIndex = 2;
                    }
                }
		        break;
	     }
        // Lays the seats out again after some were hidden.
        gird.Reposition();

        // Must run after the seats are filled, because initBtn reads the local player's seat.
        initBtn();
    }

    /// <summary>
    /// 重置初始状态
    /// </summary>
    public void reset()
    {
        foreach (var item in playItems)
        {
            item.reset();
        }
    }

    //初始化准备状态
    public void initReadyState(string playerId, bool isPrepare)
    {
        // Looks up the seat by player id, then rebuilds the button, because one player getting
        // ready can enable the owner's start.
        NewPlayerItem item = playItems.Where(item1 => item1.roleInfo.PlayerID == playerId).FirstOrDefault();
        item.initReadyState(isPrepare);
        initBtn();
    }
    //更新队长状态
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

    //更新准备状态
    public void updatePrepareState(int index, bool isPrepare)
    {
        playItems[index].IsPrepare = isPrepare;
    }

    public void addAPlayer(RolePlayerInfo roleInfo, int index)
    {
        playItems[index].initRole(roleInfo);
    }

    public bool isPrepare()
    {
        // Reads the local player's entry in roleInfos; this stays in step with the seat because
        // NewPlayerItem.initReadyState writes through the shared object.
        RolePlayerInfo item = roleInfos.Where(item1 => item1.PlayerID == GlobalController.myInfo.Id).FirstOrDefault();
        return item.IsPrepare;
    }

    public void removeAPlayer(int index)
    {
    }

    public NewPlayerItem getMyPlayerItem()
    {
        return getPlayerItem(GlobalController.myInfo.Id);
    }

    public NewPlayerItem getPlayerItem(string playerId)
    {
      return playItems.Where(item1 => item1.roleInfo.PlayerID == playerId).FirstOrDefault();
    }

    public UIGrid gird;

    /// <summary>
    /// The leader gets the begin sprites, and the button is enabled only when every open seat is
    /// occupied and each occupant is the leader or ready. Any other player gets the prepare or
    /// cancel sprites, chosen by their ready flag, and the button is always enabled. Example: a
    /// leader, two ready players and one empty open seat leave the button disabled.
    /// </summary>
    public void initBtn()
    {
        NewPlayerItem item = getMyPlayerItem();
        if (item.IsLeader)
        {
            btn_beginPrepare.normalSprite = beginspriteName1;
            btn_beginPrepare.pressedSprite = beginspriteName2;
        }
        else
        {
            btn_beginPrepare.normalSprite = !item.IsPrepare ? preparespriteName1 : cancelPSpriteName1;
            btn_beginPrepare.pressedSprite = !item.IsPrepare ? preparespriteName2 : cancelPSpriteName2;
        }

        //设置开始按钮是否可用
        if (item.IsLeader)
        {
            bool isPrepareAll = true;
            foreach (var playItem in playItems)
            {
                //没有打开的playItem不用考虑
                if (!playItem.IsOpened)
                {
                    continue;
                }
                // An open seat with no player blocks the start.
                if (playItem.roleInfo == null || string.IsNullOrEmpty(playItem.roleInfo.PlayerID))
                {
                    isPrepareAll = false;
                    break;
                }
                //非(队长||已准备)
                if (!(playItem.IsLeader || playItem.IsPrepare))
                {
                    isPrepareAll = false;
                    break;
                }
            }
            btn_beginPrepare.isEnabled = isPrepareAll;
        }
        else
        {
            btn_beginPrepare.isEnabled = true;
        }

    }


    void initSep(Room.GameMode gameMode)
    {
        switch (gameMode)
	    {
		    case Room.GameMode.survival:
			    break;
		    case Room.GameMode.escape:
			    break;
		    case Room.GameMode.landlord:
			    break;
	    }
    }

    public bool canStartGame()
    {
        // Example: a leader with one unready player has the begin sprite but a disabled button, so
        // this returns false.
        if ((btn_beginPrepare.normalSprite == beginspriteName1) && btn_beginPrepare.isEnabled)
        {
            return true;
        }
        return false;
    }
}
