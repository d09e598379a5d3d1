/*
 * Builds a create-room request from the room name, the chosen game mode and the map centred in
 * mapItemsController. Centring a map turns the survival toggle on and shows only the mode toggles
 * that the map's player count allows. Each toggle handler records its mode and shows its
 * description. createRoom validates the name, sends the request and disables its button.
 */
using UnityEngine;
using TcpLabCommon;

public class NewCreateRoomController : MonoBehaviour
{
    public UIInput input_roomName;
    public UIToggle toggle_survive;
    public UIToggle toggle_escape;
    public UIToggle toggle_landlord;
    public UIToggle toggle_team;

    public NewHallController hallController;
    public NewMapItemsController mapItemsController;

    public UILabel label_des;
    public UIButton btn_createRoom;

    private Room.GameMode gamemode;

    public UIGrid grid;

    void Start()
    {
        // With this subscription, every change of the centred map runs objOnCenter.
        mapItemsController.MUICenterOnChild.objchange += objOnCenter;
    }

    public void objOnCenter( GameObject obj )
    {
        NewMapItem mapItem = obj.GetComponent<NewMapItem>();
        toggle_survive.value = true;
        initTeamModes(mapItem);
    }
    
    private void initTeamModes( NewMapItem mapItem )
    {
        // Escape needs more than two players, while landlord and team appear only when the player
        // count equals their Flag values. The grid is repositioned after the visibility changes.
        toggle_escape.gameObject.SetActive(mapItem.mapConfigModel.MaxPersonNum > 2);
        toggle_landlord.gameObject.SetActive(mapItem.mapConfigModel.MaxPersonNum == Flag.landlordNum);
        toggle_team.gameObject.SetActive(mapItem.mapConfigModel.MaxPersonNum == Flag.teamNum);
        grid.Reposition();
    }
    public void createRoom()
    {
        // Both name checks must pass; either failure shows the same tooltip and sends nothing.
        if (!Utils.isMatchRoomName(input_roomName.value))
        {
            MyUIToolTip.Show(Flag.roomNameIsWrong);
            return;
        }
        if (!Utils.isNameCorrect(input_roomName.value))
        {
            MyUIToolTip.Show(Flag.roomNameIsWrong);
            return;
        }
        // gamemode holds the mode from the last toggle handler that ran with its toggle on.
        MapConfigModel mapConfigModel = mapItemsController.getCurItem().mapConfigModel;
        Room room = new Room();
        room.MapId = mapConfigModel.Id;
        room.MGameMode = gamemode;
        room.MRoomState = Room.RoomState.Waiting;
        room.Name = input_roomName.value;
        room.MBattleMode = hallController.curBattleMode;
        btn_createRoom.isEnabled = false;
        MSGSend.sendMSGReqCreateRoom(room);
    }

    public void toSurvival()
    {
        // Each toggle handler ignores the call while its toggle is off, so only a toggle turning
        // on records its mode.
        if (!toggle_survive.value) {
            return;
        }
        gamemode = Room.GameMode.survival;
        showModeDes(gamemode);
    }

    public void toLandlord()
    {
        if (!toggle_landlord.value)
        {
            return;
        }
        gamemode = Room.GameMode.landlord;
        showModeDes(gamemode);
    }

    public void toEscape()
    {
        if (!toggle_escape.value)
        {
            return;
        }
        gamemode = Room.GameMode.escape;
        showModeDes(gamemode);
    }

    public void toTeam()
    {
        if (!toggle_team.value)
        {
            return;
        }
        gamemode = Room.GameMode.team;
        showModeDes(gamemode);
    }

    private void showModeDes(Room.GameMode gameMode)
    {
        label_des.text = Utils.getFormatDesByMode(gameMode);
		}
}
