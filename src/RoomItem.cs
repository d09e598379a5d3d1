/*
 * One room entry in the hall list. init fills its labels and sprites from a Room and its map
 * config, and a click starts a join through the parent RoomController. The update methods refresh
 * the player count and the state sprite.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoomItem : MonoBehaviour
{
    public UILabel label_id, label_name, label_per, label_needMoney, label_mapName;
    public UISprite sprite_map, sprite_gamemode, sprite_lock;
    public UIButton btn_bg;

    public Room currentRoomInfo;
    private RoomController mRoomController;
    public RoomController MRoomController
    {
        get
        {
            if (mRoomController == null)
            {
                mRoomController = gameObject.GetComponentInParent<RoomController>();
            }
            return mRoomController;
        }
    }

    public void init(Room currentRoomInfo)
    {
        this.currentRoomInfo = currentRoomInfo;
        label_id.text = Utils.getFormatRoomIndex(currentRoomInfo.Id);
        label_name.text = currentRoomInfo.Name;
        // Called with init true, so currentRoomInfo is not reassigned inside updateRoom.
        updateRoom(currentRoomInfo, true);

        MapConfigModel mapConfig = Utils.mapConfigs.MapConfigModel.Where(item => item.Id == currentRoomInfo.MapId).FirstOrDefault();
        // A map whose Money is 0 shows nothing here; otherwise the price, for example 50, appears
        // in the bracketed format.
        label_needMoney.text = mapConfig.Money == 0 ? string.Empty : string.Format("({0}刮刮币)", mapConfig.Money);
        label_mapName.text = (mapConfig.Name);
        KeyValuePair<string, string> bgpair = GameConfig.getBgByGameMode(currentRoomInfo.MGameMode);
        btn_bg.normalSprite = bgpair.Key;
        btn_bg.pressedSprite = bgpair.Value;
        sprite_map.atlas = Utils.mapThumbAltas;
        sprite_map.spriteName = mapConfig.Pic_thumb_Name;
        // The lock sprite shows for any room with a non-empty password, which is the same test
        // OnClick uses.
        sprite_lock.gameObject.SetActive(!string.IsNullOrEmpty(currentRoomInfo.Password));
    }

    void OnClick()
    {
        // Locked rooms open the password input instead of joining at once.
        if (!string.IsNullOrEmpty(currentRoomInfo.Password))
        {
            MRoomController.showPWInput(currentRoomInfo);
            return;
        }
        MRoomController.requestAddRoom(currentRoomInfo);
    }


    public void updateRoomNum(int number)
    {
        // Shows the count over the game mode's capacity, for example "3/8".
        label_per.text = string.Format("{0}/{1}", number, GameConfig.getNumByGameMode(currentRoomInfo.MGameMode));
    }

    public void updateRoom(Room room, bool init)
    {
        // With init false, the passed room replaces the stored one, so later clicks and lookups by
        // id use it.
        if (!init)
        {
            currentRoomInfo = room;
        }
        int num = Utils.getRoomPlayerNums(room, true);
        label_per.text = string.Format("{0}/{1}", num, GameConfig.getNumByGameMode(room.MGameMode));
        sprite_gamemode.spriteName = GameConfig.getPicNameByRoomMode(room.MRoomState);
    }

    public void updateRoomPlayingMode(Room.RoomState roomState)
    {
        switch (roomState)
        {
            case Room.RoomState.Waiting:
                break;
            case Room.RoomState.Playing:
                break;
            default:
                break;
        }
    }
}
