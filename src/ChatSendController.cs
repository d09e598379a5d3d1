using UnityEngine;

/// <summary>
/// One chat channel: its lines, its input and the count of its unread lines. The private channel
/// also has the list of friends to talk to; an entry with unread lines reads "name[E61200]  n".
/// </summary>
public class ChatSendController : MonoBehaviour
{
    public ChatController chatController;
    public UIInput input_msg;
    public UIGrid grid_msg;
    public UIScrollView scrollview_msg;
    public UILabel label_msgPrefab;
    public NoLookController noLookController;

    // Private channel only: labels are friend names, data their RolePlayerInfo.
    public UIPopupList popupList_friend;
    private RolePlayerInfo chooseFriend;

    public void send()
    {
        string content = input_msg.value.Trim();
        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        if (chatController.sendMsg(this, content))
        {
            input_msg.value = string.Empty;
        }
    }

    public void addMsg(string msg)
    {
        UILabel label = NGUITools.AddChild(grid_msg.gameObject, label_msgPrefab.gameObject).GetComponent<UILabel>();
        label.text = msg;
        grid_msg.Reposition();
        scrollview_msg.ResetPosition();
    }

    /// <summary>
    /// Removes every line; they can no longer be unread.
    /// </summary>
    public void ClearRoomMsg()
    {
        // The channel may be hidden, so the children are read off the transform, not the grid.
        for (int i = grid_msg.transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.DestroyImmediate(grid_msg.transform.GetChild(i).gameObject);
        }
        grid_msg.Reposition();
        noLookController.resetNoLookNum();
    }

    public RolePlayerInfo getChooseFriend()
    {
        return chooseFriend;
    }

    public bool isChooseFriend(string playerId, string roleId)
    {
        return chooseFriend != null && chooseFriend.PlayerID == playerId && chooseFriend.RoleID == roleId;
    }

    /// <summary>
    /// Takes the entry picked in the list as the friend to talk to; if the pick is no longer there
    /// (its label changed or it left), the chosen friend stays, else the first entry is taken. The
    /// chosen entry's unread lines are read.
    /// </summary>
    public void reChooseItem()
    {
        int index = popupList_friend.items.IndexOf(popupList_friend.value);
        if (index < 0 && chooseFriend != null)
        {
            index = indexOfFriend(chooseFriend.PlayerID, chooseFriend.RoleID);
        }
        if (index < 0 && popupList_friend.items.Count > 0)
        {
            index = 0;
        }
        if (index < 0)
        {
            chooseFriend = null;
            return;
        }
        chooseFriend = (RolePlayerInfo)popupList_friend.itemData[index];
        noLookController.delNoLookNum(Utils.getNoLookNum(popupList_friend.items[index]));
        popupList_friend.items[index] = chooseFriend.Name;
        popupList_friend.value = chooseFriend.Name;
    }

    public void addFriend(RolePlayerInfo rolePlayerInfo)
    {
        if (indexOfFriend(rolePlayerInfo.PlayerID, rolePlayerInfo.RoleID) >= 0)
        {
            return;
        }
        popupList_friend.AddItem(rolePlayerInfo.Name, rolePlayerInfo);
    }

    public void removeFriend(string playerId, string roleId)
    {
        int index = indexOfFriend(playerId, roleId);
        if (index < 0)
        {
            return;
        }
        noLookController.delNoLookNum(Utils.getNoLookNum(popupList_friend.items[index]));
        popupList_friend.items.RemoveAt(index);
        popupList_friend.itemData.RemoveAt(index);
        if (isChooseFriend(playerId, roleId))
        {
            chooseFriend = null;
        }
    }

    public void clearFriends()
    {
        popupList_friend.Clear();
        noLookController.resetNoLookNum();
        chooseFriend = null;
    }

    /// <summary>
    /// One more unread line from that friend, shown on its entry.
    /// </summary>
    public void addNoLook(string playerId, string roleId)
    {
        int index = indexOfFriend(playerId, roleId);
        if (index < 0)
        {
            return;
        }
        RolePlayerInfo friend = (RolePlayerInfo)popupList_friend.itemData[index];
        int noLookNum = Utils.getNoLookNum(popupList_friend.items[index]) + 1;
        popupList_friend.items[index] = string.Format("{0}[E61200]  {1}", friend.Name, noLookNum);
        noLookController.addNoLookNum(1);
    }

    private int indexOfFriend(string playerId, string roleId)
    {
        return popupList_friend.itemData.FindIndex(item => ((RolePlayerInfo)item).PlayerID == playerId && ((RolePlayerInfo)item).RoleID == roleId);
    }
}
