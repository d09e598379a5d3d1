using UnityEngine;

/// <summary>
/// The old create-room panel: the current map card with its time spheres, the chosen game mode,
/// the room's name and password, sent with the hall's battle mode.
/// </summary>
public class CreateRoomController : MonoBehaviour
{
    public HallController hallController;
    public MapItemsController mapItemsController;
    public GameModelItemsController gameModelItemsController;
    public RoomNamePassController roomNamePassController;

    public void createRoom()
    {
        if (!roomNamePassController.isInCondition() || !Utils.isNameCorrect(roomNamePassController.getRoomName()))
        {
            MyUIToolTip.Show(Flag.roomNameIsWrong);
            return;
        }
        MapItem mapItem = mapItemsController.CurrentMapItem;
        Room room = new Room();
        room.MapId = mapItem.mapConfigModel.Id;
        room.TimeSphereNum = mapItem.curNum;
        room.MGameMode = gameModelItemsController.CurrentItem.gameMode;
        room.MRoomState = Room.RoomState.Waiting;
        room.Name = roomNamePassController.getRoomName();
        room.Password = roomNamePassController.getPassword();
        room.MBattleMode = hallController.curBattleMode;
        // the first single-player match after the hall tutorial is the game tutorial
        room.IsTutorial = room.MBattleMode == Room.BattleMode.Single && PlayerPrefs.HasKey(Flag.isHallTurorial) && !PlayerPrefs.HasKey(Flag.isGameurorial);
        // the reply (HallController.onMSGResCreateRoom) stops the waiting animation
        hallController.showAndBeginAni();
        MSGSend.sendMSGReqCreateRoom(room);
    }
}
