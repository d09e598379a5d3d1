/*
 * Keeps two NGUI grids of FriendItem rows, both built from one prefab. The friend list is mirrored
 * in ls_friends and ls_roles. The search-result list exists only as the children of its grid.
 * MShowMode decides which scroll view is visible. Friend rows are added one at a time, rebuilt
 * wholesale by updateFriendItems, or built from ls_roles by initFriendItems, and each such change
 * ends with a grid Reposition followed by a scroll view ResetPosition. Lookups by player and role
 * id scan ls_friends, so a row counts as a friend only while it sits in that list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class FriendItemsController : MonoBehaviour {

    public enum ShowMode
    {
        None,
        Friend,
        SearchPlayer
    }

    /// <summary>
    /// Role data behind the friend rows, kept in step with ls_friends by addAFriend and the delete
    /// methods; updateFriendItems replaces the list object itself rather than editing it.
    /// </summary>
    public List<RolePlayerInfo> ls_roles = new List<RolePlayerInfo>();

    /// <summary>
    /// The same prefab is instantiated for both friend rows and search rows; the second argument of
    /// init tells them apart.
    /// </summary>
    public FriendItem friendItemPrefab;
    private FriendItem curFriendItem;
    /// <summary>
    /// Write-only selection: the previous item is marked inactive and the new one active, so at
    /// most one item is active through this setter. The assigned value must not be null.
    /// </summary>
    public FriendItem CurFriendItem
    {
        set
        {
            if (curFriendItem != null)
            {
                curFriendItem.IsActive = false;
            }
            curFriendItem = value;
            curFriendItem.IsActive = true;
        }
    }
    public UIScrollView scrollviewFriend;
    public UIScrollView scrollviewSearchPlayer;
    public UIGrid uiGridFriend;
    public UIGrid uiGridSearchPlayer;
    public ChatController chatController;

    private ShowMode mShowMode;
    /// <summary>
    /// Setting the mode shows the matching scroll view and hides the other; None only stores the
    /// value and leaves visibility as it was.
    /// </summary>
    public ShowMode MShowMode
    {
        get
        {
            return mShowMode;
        }
        set
        {
            mShowMode = value;
            switch (mShowMode)
            {
                case ShowMode.None:
                    break;
                case ShowMode.Friend:
                    toFriend();
                    break;
                case ShowMode.SearchPlayer:
                    toSearchFriend();
                    break;
            }
        }
    }

    public void setCurFriendItem()
    {

    }



   
    /* 根据添加的时间顺序进行排序，如 A B C ，直接添加一个 D ， 则显示顺序为 A B C D */

    public List<FriendItem> ls_friends = new List<FriendItem>();

    /// <summary>
    /// Matches on both PlayerID and RoleID, so the same player under another role is not a friend.
    /// Only ls_friends is searched, not ls_roles or the search grid.
    /// </summary>
    public bool isMyFriend(RolePlayerInfo rolePlayerInfo)
    {
        FriendItem friendItem = ls_friends.Where(item => item.rolePlayerInfo.PlayerID == rolePlayerInfo.PlayerID && item.rolePlayerInfo.RoleID == rolePlayerInfo.RoleID).FirstOrDefault();
        return friendItem != null;
    }

    private void toFriend()
    {
        this.scrollviewSearchPlayer.gameObject.SetActive(false);
        this.scrollviewFriend.gameObject.SetActive(true);
    }

    private void toSearchFriend()
    {
        this.scrollviewFriend.gameObject.SetActive(false);
        this.scrollviewSearchPlayer.gameObject.SetActive(true);
    }

    /// <summary>
    /// Instantiates the prefab under the friend grid and appends to both lists, so new friends
    /// appear after the existing ones. Nothing stops the same role being added twice, which yields
    /// two rows.
    /// </summary>
    public void addAFriend(RolePlayerInfo rolePlayerInfo)
    {
        FriendItem friendItem = NGUITools.AddChild(this.uiGridFriend.gameObject, this.friendItemPrefab.gameObject).GetComponent<FriendItem>();
        friendItem.init(rolePlayerInfo, true);
        this.ls_roles.Add(rolePlayerInfo);
        this.ls_friends.Add(friendItem);
        this.resetPositionFriend();
    }

    /// <summary>
    /// The grid lays out its children first, so the scroll view reset that follows works from the
    /// new layout.
    /// </summary>
    public void  resetPositionFriend()
    {
        uiGridFriend.Reposition();
        scrollviewFriend.ResetPosition();
    }

    /// <summary>
    /// Removes the item from the private chat list, ls_friends, ls_roles and the scene, so lookups
    /// by id no longer find it.
    /// </summary>
    public void delFriendItem(FriendItem friendItem)
    {
        // Unlike delAFriend, this also drops the role from the chat controller's private list.
        chatController.removeAFriendFromPrivateList(friendItem.rolePlayerInfo);
        this.ls_roles.Remove(friendItem.rolePlayerInfo);
        this.ls_friends.Remove(friendItem);
        // DestroyImmediate removes the object at once, so the Reposition below no longer counts it
        // as a child.
        NGUITools.DestroyImmediate(friendItem.gameObject);
        this.resetPositionFriend();
    }

    /// <summary>
    /// Searches the live children of the search grid, since search rows are not tracked in any
    /// list.
    /// </summary>
    public bool isExistSearchList(string playerId, string roleId)
    {
        FriendItem friendItem = this.uiGridSearchPlayer.GetComponentsInChildren<FriendItem>().Where(item => item.rolePlayerInfo.PlayerID == playerId && item.rolePlayerInfo.RoleID == roleId).FirstOrDefault();
        return friendItem != null;
    }

    /// <summary>
    /// Unknown ids are ignored, and the grid is laid out again only when a row was actually
    /// removed.
    /// </summary>
    public void delASearchFriend(string playerId, string roleId)
    {
        FriendItem friendItem = this.uiGridSearchPlayer.GetComponentsInChildren<FriendItem>().Where(item => item.rolePlayerInfo.PlayerID == playerId && item.rolePlayerInfo.RoleID == roleId).FirstOrDefault();
        if (friendItem != null)
        {
            NGUITools.DestroyImmediate(friendItem.gameObject);
            this.uiGridSearchPlayer.Reposition();
            this.scrollviewSearchPlayer.ResetPosition();
        }
    }

    /// <summary>
    /// Sets a friend row's operate mode to Complete; only rows in ls_friends are searched, never
    /// search results.
    /// </summary>
    public void setItemEnableAddFriend(string playerId, string roleId)
    {
        FriendItem friendItem = this.ls_friends.Where(item => item.rolePlayerInfo.PlayerID == playerId && item.rolePlayerInfo.RoleID == roleId).FirstOrDefault();
        if (friendItem != null)
        {
            friendItem.MOperateMode = FriendItem.OperateMode.Complete;
        }
    }

    /// <summary>
    /// Leaves the chat controller's private list untouched, unlike delFriendItem.
    /// </summary>
    public void delAFriend(FriendItem friendItem)
    {
        this.ls_roles.Remove(friendItem.rolePlayerInfo);
        this.ls_friends.Remove(friendItem);
        NGUITools.DestroyImmediate(friendItem.gameObject);
        this.resetPositionFriend();
    }

    /// <summary>
    /// Removes the matching item as the overload above does.
    /// </summary>
    public void delAFriend(string playerId, string roleId)
    {
        // When no friend row matches the ids, nothing happens.
        FriendItem friendItem = this.ls_friends.Where(item => item.rolePlayerInfo.PlayerID == playerId && item.rolePlayerInfo.RoleID == roleId).FirstOrDefault();
        if (friendItem != null)
        {
            this.delAFriend(friendItem);
        }
    }

    /// <summary>
    /// Rebuilds the friend grid from scratch: it destroys every FriendItem child, clears
    /// ls_friends, then creates one row per role in the order given.
    /// </summary>
    public void updateFriendItems(List<RolePlayerInfo> ls_roles)
    {
        FriendItem[] frinedItems = this.uiGridFriend.GetComponentsInChildren<FriendItem>();
        foreach (FriendItem friendItem in frinedItems)
        {
            // Old rows are destroyed immediately, so the later Reposition does not still lay them
            // out.
            DestroyImmediate(friendItem.gameObject);
        }
        this.ls_friends.Clear();

        // The passed list replaces ls_roles. With null the grid is left empty.
        this.ls_roles = ls_roles ?? new List<RolePlayerInfo>();
        if (ls_roles == null)
        {
            return;
        }

        foreach (RolePlayerInfo rolePlayerInfo in ls_roles)
        {
            FriendItem friendItem = NGUITools.AddChild(this.uiGridFriend.gameObject, this.friendItemPrefab.gameObject).GetComponent<FriendItem>();
            friendItem.init(rolePlayerInfo, true);
            ls_friends.Add(friendItem);
        }
        this.resetPositionFriend();
    }

    /// <summary>
    /// Builds items from ls_roles and adds them to ls_friends, so isMyFriend and the id lookups see
    /// these items.
    /// </summary>
    public void initFriendItems()
    {
        // Existing rows are not cleared first, so calling this twice, or after addAFriend,
        // duplicates rows for the same roles.
        foreach (RolePlayerInfo rolePlayerInfo in ls_roles)
        {
            FriendItem friendItem = NGUITools.AddChild(this.uiGridFriend.gameObject, this.friendItemPrefab.gameObject).GetComponent<FriendItem>();
            friendItem.init(rolePlayerInfo, true);
            ls_friends.Add(friendItem);
        }
        this.resetPositionFriend();
    }

    /// <summary>
    /// Clears old results, then builds one row per role found, marking each with isMyFriend. Search
    /// rows are never added to ls_friends, so the friend lookups do not see them.
    /// </summary>
    public void initSearchPlayers(List<RolePlayerInfo> ls_roles)
    {
        this.clearSearchPlayers();
        foreach (RolePlayerInfo rolePlayerInfo in ls_roles)
        {
            FriendItem friendItem = NGUITools.AddChild(this.uiGridSearchPlayer.gameObject, this.friendItemPrefab.gameObject).GetComponent<FriendItem>();
            bool isFriend = this.isMyFriend(rolePlayerInfo);
            friendItem.init(rolePlayerInfo, isFriend);
        }
        this.uiGridSearchPlayer.Reposition();
        this.scrollviewSearchPlayer.ResetPosition();
    }

    /// <summary>
    /// Only destroys the rows; the grid is not laid out again here.
    /// </summary>
    public void clearSearchPlayers()
    {
        FriendItem[] frinedItems = this.uiGridSearchPlayer.GetComponentsInChildren<FriendItem>();
        foreach (FriendItem friendItem in frinedItems)
        {
            NGUITools.DestroyImmediate(friendItem.gameObject);
        }
    }

    /// <summary>
    /// Falls back to the friend view once the search grid has no rows left; while rows remain, the
    /// mode is unchanged.
    /// </summary>
    public void updateMode()
    {
        FriendItem[] frinedItems = this.uiGridSearchPlayer.GetComponentsInChildren<FriendItem>();
        if (frinedItems == null || frinedItems.Length == 0)
        {
            this.MShowMode = ShowMode.Friend;
        }
    }

    /// <summary>
    /// Forwards the online flag to the matching friend row; unknown ids are ignored.
    /// </summary>
    public void updateOnLine(string playerId, string roleId, bool isOnLine)
    {
        FriendItem friendItem = this.ls_friends.Where(item => item.rolePlayerInfo.PlayerID == playerId && item.rolePlayerInfo.RoleID == roleId).FirstOrDefault();
        if (friendItem != null)
        {
            friendItem.updateOnLine(isOnLine);
        }
    }

    /// <summary>
    /// Returns null when no friend row matches both ids.
    /// </summary>
    public RolePlayerInfo getRolePlayerInfoById(string playerId, string roleId)
    {
        return ls_friends.Where(item => item.rolePlayerInfo.PlayerID == playerId && item.rolePlayerInfo.RoleID == roleId).Select(item => item.rolePlayerInfo).FirstOrDefault();
    }
}


/// <summary>
/// Protobuf message; the member numbers 1 to 3, not the field names, define the wire format, so
/// they must stay fixed.
/// </summary>
[ProtoBuf.ProtoContract]
public class FriendUpdateInfo
{
    [ProtoBuf.ProtoMember(1)]
    public string playerId;
    [ProtoBuf.ProtoMember(2)]
    public string roleId;
    [ProtoBuf.ProtoMember(3)]
    public bool isOnline;
}
