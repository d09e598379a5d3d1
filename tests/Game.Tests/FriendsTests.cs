/*
 * Drives two client players in one World through friends, chat and room invitations, asserting on
 * each player's UI listing and, for invitations, on the server's room table under its stateLock.
 * Players enter the hall in the Old set by default or the New set, and the helpers search,
 * befriend and createRoom send clicks and inputs in the order the panels need them. The quoted
 * Chinese texts are the game's own online, offline and prompt labels as they appear on screen.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>Friends, chat and room invitations between two players in the hall.</summary>
public class FriendsTests
{
    /// <summary>
    /// UI path prefix of a row in the friend list; tests append a child name and value to match one
    /// line of the listing.
    /// </summary>
    private const string friendRow = "uiGridFriend/friendItem(Clone)/";
    /// <summary>
    /// Same row template as friendRow, but under the search-results grid, so search hits and
    /// friends are told apart.
    /// </summary>
    private const string foundRow = "uiGridSearchPlayer/friendItem(Clone)/";

    /// <summary>A player that registers, names its role and enters the hall (the New set with one tap).</summary>
    private static Player enterHall(World world, string name, bool newSet = false)
    {
        Player p = world.Player(name, newSet);
        p.EnterHall(name, newSet);
        // Seeing the role name label confirms the player reached the hall before the test goes on.
        Assert.True(p.WaitFor("label_name: " + name), p.Output);
        return p;
    }

    /// <summary>A returning New-set player: its saved account takes it straight to the hall.</summary>
    private static Player comeBack(World world, string name)
    {
        Player p = world.Player(name, true);
        // A returning player boots again, so the wait for the login scene is longer than the
        // default.
        Assert.True(p.WaitFor("scene: login", 90), p.Output);
        // Clicking btn_login waits until a server name is shown, so the saved account has a server
        // to log in to.
        Assert.True(p.WaitFor("label_serverName: "), p.Output);
        p.Send("click btn_login");
        Assert.True(p.WaitFor("scene: hall", 60), p.Output);
        return p;
    }

    private static void search(Player p, string name)
    {
        p.Send("click btn_friend");
        p.Send("input input_searchFriend " + name);
        p.Send("click btn_searchFriend");
    }

    /// <summary>a finds b by name and asks; b says yes.</summary>
    private static void befriend(Player a, string nameA, Player b, string nameB)
    {
        search(a, nameB);
        // The hit must be listed before btn_addFriend is clicked, since the button belongs to that
        // row.
        Assert.NotNull(a.UiLine(foundRow + "label_name label \"" + nameB + "\""));
        a.Send("click btn_addFriend");
        // The request reaches b as a message box whose title is a's name followed by
        // Flag.reqAddUFriend; b must confirm it for the friendship to form.
        Assert.True(b.WaitFor("label_title: " + nameA + " " + Flag.reqAddUFriend), b.Output);
        b.Send("click msgBox/btn_confirm");
        // After b confirms, the friendship shows on a's side too, without a reopening the panel.
        Assert.NotNull(a.UiLine(friendRow + "label_name label \"" + nameB + "\""));
    }

    /// <summary>
    /// Old-set room creation: the multi panel, then btn_right, a one-second pause, and then the
    /// name is typed and the room created.
    /// </summary>
    private static void createRoom(Player p, string room)
    {
        p.Send("click btn_multi");
        p.Send("click btn_right");
        p.Send("wait 1");
        p.Send("input input_roomName " + room);
        p.Send("click btn_createRoom");
        Assert.True(p.WaitFor("label_roomName: " + room), p.Output);
    }

    [Fact]
    public void theFriendListShowsEachFriendGoingAndComing()
    {
        using (World world = new World())
        {
            // alice1 registers and leaves at once, so she is offline when bobby2 looks for her.
            enterHall(world, "alice1", true).Dispose();
            Player p2 = enterHall(world, "bobby2", true);
            // The partial name "alice" still finds alice1, and her row shows the offline label.
            search(p2, "alice");
            Assert.NotNull(p2.UiLine(foundRow + "label_onLine label \"离线\""));
            p2.Send("click btn_addFriend");
            // Once sent, the request disables that row's add button, so it can't be sent twice.
            Assert.NotNull(p2.UiLine(foundRow + "btn_addFriend button disabled"));

            Player p1 = comeBack(world, "alice1");
            // The request made while alice1 was offline is waiting for her when she logs back in.
            Assert.True(p1.WaitFor("label_title: bobby2 " + Flag.reqAddUFriend), p1.Output);
            p1.Send("click msgBox/btn_confirm");
            p1.Send("click btn_friend");
            Assert.NotNull(p1.UiLine(friendRow + "label_name label \"bobby2\""));
            Assert.NotNull(p1.UiLine(friendRow + "label_onLine label \"在线\""));
            // bobby2's list picks up alice1 without reopening his panel.
            Assert.NotNull(p2.UiLine(friendRow + "label_name label \"alice1\""));
            Assert.NotNull(p2.UiLine(friendRow + "label_onLine label \"在线\""));

            p2.Dispose();
            // Disposing bobby2 disconnects him; alice1's row turns to offline and its invite
            // button is disabled.
            Assert.True(p1.WaitFor("label_onLine: 离线"), p1.Output);
            Assert.NotNull(p1.UiLine(friendRow + "btn_invite button disabled"));
            comeBack(world, "bobby2");
            // A fresh login for bobby2 flips his row back to online on alice1's screen.
            Assert.True(p1.WaitFor("label_onLine: 在线"), p1.Output);
        }
    }

    [Fact]
    public void aPlayerIsFoundByRoleNameOrTheServerSaysThereIsNone()
    {
        using (World world = new World())
        {
            // Both players use the Old set here (newSet defaults to false).
            Player p1 = enterHall(world, "alice1"), p2 = enterHall(world, "bobby2");
            search(p1, "bobby");
            Assert.NotNull(p1.UiLine(foundRow + "label_name label \"bobby2\""));
            Assert.NotNull(p1.UiLine(foundRow + "label_onLine label \"在线\""));
            Assert.NotNull(p1.UiLine(foundRow + "btn_addFriend button enabled"));
            // The panel is still open, so a new name is typed and sent without clicking btn_friend
            // again.
            p1.Send("input input_searchFriend nobody");
            p1.Send("click btn_searchFriend");
            Assert.True(p1.WaitFor("label_title: " + MSGFlag.PLAYERNOTEXIST), p1.Output);
            // A search with no hit clears the rows of the previous search as well as showing the
            // message.
            Assert.DoesNotContain(p1.Ui(), l => l.Contains("friendItem(Clone)"));
        }
    }

    [Fact]
    public void aFriendRequestFromARoomSeatIsAcceptedAndBothListsFollow()
    {
        using (World world = new World())
        {
            Player p1 = enterHall(world, "alice1"), p2 = enterHall(world, "bobby2");
            createRoom(p1, "room01");
            // btn_next refreshes the room list, so bobby2 sees the room alice1 has just created.
            p2.Send("click btn_next");
            Assert.NotNull(p2.UiLine("roomItem(Clone)/label_name label \"room01\""));
            p2.Send("click roomItem(Clone)");
            Assert.NotNull(p1.UiLine("seat2/label_name label \"bobby2\""));
            // Clicking a filled seat gives the owner that player's btn_addFriend, the same request
            // as from a search row.
            p1.Send("click seat2");
            p1.Send("click btn_addFriend");
            Assert.True(p2.WaitFor("label_title: alice1 " + Flag.reqAddUFriend), p2.Output);
            p2.Send("click msgBox/btn_confirm");
            p2.Send("click btn_friend");
            Assert.NotNull(p2.UiLine(friendRow + "label_name label \"alice1\""));
            p1.Send("click btn_friend");
            Assert.NotNull(p1.UiLine(friendRow + "label_name label \"bobby2\""));
            p1.Send("click seat2");
            p1.Send("click btn_addFriend");
            // Asking again once they are already friends gives only the Flag.hasBeFrind message.
            Assert.True(p1.WaitFor("label_title: " + Flag.hasBeFrind), p1.Output);
        }
    }

    [Fact]
    public void aRefusedFriendRequestLeavesBothListsEmpty()
    {
        using (World world = new World())
        {
            Player p1 = enterHall(world, "alice1"), p2 = enterHall(world, "bobby2");
            search(p1, "bobby2");
            Assert.NotNull(p1.UiLine(foundRow + "label_name label \"bobby2\""));
            p1.Send("click btn_addFriend");
            Assert.True(p2.WaitFor("label_title: alice1 " + Flag.reqAddUFriend), p2.Output);
            // Cancelling declines the request; neither side gets a friend row.
            p2.Send("click msgBox/btn_cancel");
            p2.Send("click btn_friend");
            // The two-second pause gives a row that might arrive late time to show before its
            // absence is asserted.
            p2.Send("wait 2");
            Assert.DoesNotContain(p2.Ui(), l => l.Contains("friendItem(Clone)"));
            // btn_myFriends moves alice1's panel from the search results to her own list.
            p1.Send("click btn_myFriends");
            Assert.DoesNotContain(p1.Ui(), l => l.Contains("friendItem(Clone)"));
        }
    }

    [Fact]
    public void aDeletedFriendLeavesBothListsAndThePrivateChat()
    {
        using (World world = new World())
        {
            Player p1 = enterHall(world, "alice1"), p2 = enterHall(world, "bobby2");
            befriend(p1, "alice1", p2, "bobby2");
            p2.Send("click btn_showChat");
            // bobby2 opens the private chat while alice1 is still his friend, so the chat is set
            // on her.
            p2.Send("click btn_privateChat");
            p1.Send("click " + friendRow + "btn_delFriend");
            // With the only friend deleted, no friend row is listed on alice1's side.
            Assert.Null(p1.UiLine(friendRow, 2));
            p2.Send("wait 1");
            p2.Send("input privateChat/input_msg still there?");
            // The private chat no longer has a friend chosen, so sending asks bobby2 to pick a
            // friend to chat with.
            Assert.True(p2.WaitFor("label_title: 请选择私聊的好友"), p2.Output);
            search(p2, "alice1");
            // alice1 can be asked again: her search row has its add button enabled.
            Assert.NotNull(p2.UiLine(foundRow + "btn_addFriend button enabled"));
            p2.Send("click btn_myFriends");
            Assert.DoesNotContain(p2.Ui(), l => l.Contains(friendRow));
            // Befriending again after a delete works; disposing alice1 then turns her row on
            // bobby2's side to offline.
            befriend(p1, "alice1", p2, "bobby2");
            p1.Dispose();
            Assert.NotNull(p2.UiLine(friendRow + "label_onLine label \"离线\""));
        }
    }

    [Fact]
    public void chatLinesReachTheHallTheFriendAndTheRoomAndAreCountedUntilRead()
    {
        using (World world = new World())
        {
            Player p1 = enterHall(world, "alice1"), p2 = enterHall(world, "bobby2");
            befriend(p1, "alice1", p2, "bobby2");
            p1.Send("click btn_showChat");
            p1.Send("input hallChat/input_msg hello all");
            // The sender's own hall line carries the 我 label in [FF3300]; other players see the
            // sender's name in the same colour.
            Assert.True(p1.WaitFor("label_msg(Clone): [FF3300]我[-]: hello all"), p1.Output);
            // The hall line counts as unread on bobby2's side until he opens the chat; opening it
            // leaves the counter label empty.
            Assert.True(p2.WaitFor("label_totalNoLook: 1"), p2.Output);
            p2.Send("click btn_showChat");
            Assert.True(p2.WaitFor("label_msg(Clone): [FF3300]alice1[-]: hello all"), p2.Output);
            Assert.NotNull(p2.UiLine("label_totalNoLook label \"\""));

            p1.Send("click btn_privateChat");
            p1.Send("click popupList_friend");
            // The friend is picked from the popup's drop-down before the private line is sent.
            p1.Send("click Drop-down List/bobby2");
            Assert.NotNull(p1.UiLine("popupList_friend popup \"bobby2\""));
            p1.Send("input privateChat/input_msg psst");
            Assert.True(p2.WaitFor("label_privateChatNoLook: 1"), p2.Output);
            p2.Send("click btn_privateChat");
            // Private lines use [FFFF33] and have their own unread counter, cleared by opening the
            // private tab.
            Assert.True(p2.WaitFor("label_msg(Clone): [FFFF33]alice1[-]: psst"), p2.Output);
            Assert.NotNull(p2.UiLine("label_privateChatNoLook label \"\""));

            createRoom(p1, "room01");
            p2.Send("click btn_next");
            Assert.NotNull(p2.UiLine("roomItem(Clone)/label_name label \"room01\""));
            p2.Send("click roomItem(Clone)");
            Assert.NotNull(p1.UiLine("seat2/label_name label \"bobby2\""));
            p2.Send("input roomChat/input_msg ready?");
            // A room chat line from bobby2 reaches alice1, the room's owner, in the same [FFFF33]
            // style.
            Assert.True(p1.WaitFor("label_msg(Clone): [FFFF33]bobby2[-]: ready?"), p1.Output);
        }
    }

    [Fact]
    public void anInvitedFriendLeavesItsRoomForTheInvitersOnYesAndStaysOnNo()
    {
        using (World world = new World())
        {
            Player p1 = enterHall(world, "alice1"), p2 = enterHall(world, "bobby2");
            befriend(p1, "alice1", p2, "bobby2");
            p2.Send("click btn_quickJoinRoom");
            // bobby2 is put in a room by quick-join first, so accepting the invitation has to take
            // him out of it.
            Assert.True(p2.WaitFor("label_roomName: "), p2.Output);
            createRoom(p1, "room01");
            p1.Send("click " + friendRow + "btn_invite");
            Assert.True(p2.WaitFor("label_title: alice1 邀请你加入房间?"), p2.Output);
            p2.Send("click msgBox/btn_cancel");
            p2.Send("wait 2");
            // After a refusal bobby2 is not shown room01, and the seat he would take stays empty.
            Assert.Null(p2.UiLine("label_roomName label \"room01\"", 1));
            Assert.NotNull(p1.UiLine("seat2/label_name label \"\""));

            p1.Send("click " + friendRow + "btn_invite");
            Assert.True(p2.WaitFor("label_title: alice1 邀请你加入房间?"), p2.Output);
            // Accepting moves bobby2 into room01, where he appears in seat2.
            p2.Send("click msgBox/btn_confirm");
            Assert.True(p2.WaitFor("label_roomName: room01"), p2.Output);
            Assert.NotNull(p1.UiLine("seat2/label_name label \"bobby2\""));
            // The server's rooms are read under its stateLock; exactly one room lists bobby2,
            // which shows he left the quick-join room.
            lock (world.server.stateLock)
                Assert.Single(world.server.dic_rooms.Values, r => r.room.PlayInfos.Any(s => s.Name == "bobby2"));
        }
    }
}
