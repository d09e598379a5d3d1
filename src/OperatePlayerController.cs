/*
 * Shows a small action menu next to a player in the room, where kick appears only for the room
 * leader and add-friend is hidden for AI players. The menu background is reparented under the
 * clicked item and then placed and sized by showPos1 and height1 for the leader, or by showPos2
 * and height2 otherwise. The operate methods first hide the menu and then act on the remembered
 * curPlayerItem.
 */
using UnityEngine;

public class OperatePlayerController : MonoBehaviour
{
    public Vector3 showPos1;
    public Vector3 showPos2;
    public int height1;
    public int height2;

    public UISprite sprite_bg;
    public UIButton btn_kick;
    public UIButton btn_addFriend;
    public PlayerInfoItem playerInfoItem;
    private PlayerItem curPlayerItem;
    public PlayerItemsController piController;
    public FriendItemsController fiController;
    public InRoomController inRoomController;
    public void show(PlayerItem curPlayerItem)
    {
        bool isLeader = piController.getMyPlayerItem().IsLeader;
        this.curPlayerItem = curPlayerItem;
        //是否为房主
        btn_kick.gameObject.SetActive(isLeader);
        btn_addFriend.gameObject.SetActive(!(curPlayerItem.roleInfo.IsAI));
        sprite_bg.transform.parent = curPlayerItem.transform;
        sprite_bg.gameObject.transform.localPosition = (!isLeader)?this.showPos2:this.showPos1;
        sprite_bg.height = (!isLeader) ? height2 : height1;
        sprite_bg.gameObject.SetActive(true);
                
    }

    public void operateShowHide(PlayerItem curPlayerItem)
    {
        // An empty slot with no PlayerID closes the menu, and clicking the same player while the
        // menu is open toggles it closed.
        if (string.IsNullOrEmpty(curPlayerItem.roleInfo.PlayerID))
        {
            hide();
            return;
        } 
        if (this.curPlayerItem == curPlayerItem && sprite_bg.gameObject.activeSelf==true)
        {
            hide();
            return;
        }
        show(curPlayerItem);
    }

    public void hide()
    {
        sprite_bg.gameObject.SetActive(false);
    }

    public void operateKick()
    {
        hide();
        if (curPlayerItem == null)
        {
            return;
        }
        MSGSend.sendMSGReqKickPlayer(curPlayerItem.roleInfo.PlayerID);
    }

    public void operateAddFriend() { 
        hide();
        if (curPlayerItem==null)
        {
            return;
        }
        //判断是否已为好友
        if (fiController.isMyFriend(this.curPlayerItem.roleInfo)) {
            MyUIToolTip.Show(Flag.hasBeFrind);
            return;
        }

        MSGSend.sendMSGReqAddFriend(this.curPlayerItem.roleInfo.PlayerID, this.curPlayerItem.roleInfo.RoleID);
    }

    public void lookInfo()
    {
        hide();
        playerInfoItem.initRoleInfo(curPlayerItem.roleInfo);
    }
    
}
