/*
 * Checks the hall's rooms from several clients in one World: paging the list, creating, joining
 * from the list or by number, quick-join, passwords, full rooms, kicking, readiness and the start
 * of a match. Players enter through the Old set or the New set, and the helpers send each set's
 * own click order to create or join a room, then run one UI frame so the opened room is live.
 * Server-side facts, such as room ids, modes and whether a room still exists, are read from
 * world.server.dic_rooms while holding its stateLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>The hall: the room list, creating, joining, searching and quick-joining rooms, the room before a match.</summary>
public class HallTests
{
    /// <summary>The scene is there and has started (a `ui` listing takes a frame).</summary>
    private static void arrive(Player p, string scene, double seconds = 60)
    {
        Assert.True(p.WaitFor("scene: " + scene, seconds), p.Output);
        // The listing's result is dropped; the call only makes sure a frame of the scene has run.
        p.Ui();
    }

    /// <summary>A new player in the hall, its first frame there run.</summary>
    private static void enterHall(Player p, string name, bool newSet)
    {
        p.EnterHall(name, newSet);
        // One UI frame in the hall, so the hall's panels are up before the first click.
        p.Ui();
    }

    /// <summary>
    /// A new player that has already entered the hall, in the given set.
    /// </summary>
    private static Player inHall(World world, string name, bool newSet)
    {
        Player p = world.Player(name, newSet);
        enterHall(p, name, newSet);
        return p;
    }

    private static void createOld(Player p, string room, string password = null)
    {
        // Old-set creation path; the pause after btn_right comes before the room name is typed.
        p.Send("click btn_multi");
        p.Send("click btn_right");
        p.Send("wait 1");
        p.Send("input input_roomName " + room);
        if (password != null)
        {
            // The password field is filled only after uiToggle is clicked; without a password the
            // toggle is left alone.
            p.Send("click uiToggle");
            p.Send("input input_roomPass " + password);
        }
        p.Send("click btn_createRoom");
        Assert.True(p.WaitFor("label_roomName: " + room), p.Output);
        // a frame of the opened room: its controller starts, and hears who joins
        p.Ui();
    }

    private static void createNew(Player p, string room, bool single = false)
    {
        // A single-player room needs no btn_create step; a multi room does, before the name is
        // typed.
        p.Send(single ? "click btn_single" : "click btn_multi");
        if (!single)
            p.Send("click btn_create");
        p.Send("input input_roomName " + room);
        p.Send("click btn_createRoom");
        Assert.True(p.WaitFor("label_roomName: " + room), p.Output);
        // a frame of the opened room: its controller starts, and hears who joins
        p.Ui();
    }

    /// <summary>The room list's items, refreshed; the New set opens the list first.</summary>
    private static void joinFromList(Player p, string room, bool newSet)
    {
        // The Old set's room list is already in view in the hall, so only New-set players open it
        // first.
        if (newSet)
        {
            p.Send("click btn_multi");
            p.Send("click btn_roomList");
        }
        p.Send("click btn_next");
        // btn_next refreshes the list, and the room must be listed before its item is clicked,
        // which joins it.
        Assert.NotNull(p.UiLine("roomItem(Clone)/label_name label \"" + room + "\""));
        p.Send("click roomItem(Clone)");
    }

    private static int roomId(World world, string room)
    {
        // First throws if no room has that name, which fails the test.
        lock (world.server.stateLock)
            return world.server.dic_rooms.Values.First(r => r.room.Name == room).room.Id;
    }

    private static List<string> listed(Player p)
    {
        // The room name is the text between the first pair of quotes, e.g.
        // `.../roomItem(Clone)/label_name label "room01"` splits on '"' into the prefix, room01
        // and an empty tail, and index 1 is room01.
        return p.Ui().Where(l => l.Contains("roomItem(Clone)/label_name")).Select(l => l.Split('"')[1]).ToList();
    }

    [Fact]
    public void theRoomListPagesForwardAndBack()
    {
        using (World world = new World())
        {
            // Seven owners, one more than a page holds, so the seventh room starts a second page.
            Player[] owners = Enumerable.Range(1, 7).Select(i => world.Player("owner0" + i, true)).ToArray();
            Player viewer = world.Player("viewer01", true);
            for (int i = 0; i < owners.Length; i++)
            {
                enterHall(owners[i], "owner0" + (i + 1), true);
                createNew(owners[i], "room0" + (i + 1));
            }
            enterHall(viewer, "viewer01", true);
            viewer.Send("click btn_multi");
            viewer.Send("click btn_roomList");
            // Waiting for room01 means the first page has arrived before its names are read.
            Assert.NotNull(viewer.UiLine("\"room01\""));
            // The first page holds six rooms in the order they were made.
            Assert.Equal(new[] { "room01", "room02", "room03", "room04", "room05", "room06" }, listed(viewer));
            viewer.Send("click btn_next");
            Assert.NotNull(viewer.UiLine("\"room07\""));
            // btn_next shows the one room left over; btn_preview goes back to a page of six.
            Assert.Equal(new[] { "room07" }, listed(viewer));
            viewer.Send("click btn_preview");
            Assert.NotNull(viewer.UiLine("\"room06\""));
            Assert.Equal(6, listed(viewer).Count);
        }
    }

    [Fact]
    public void aSinglePlayerRoomIsCreatedWithItsMapModeAndCheckedTimeSpheres()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "owner01", false);
            p.Send("click btn_single");
            // btn_add shows the price from GameConfig.getNeedMoneyByTNum(30, 1) in a message box.
            p.Send("click btn_add");
            Assert.True(p.WaitFor("label_title: 刮刮币需要 " + GameConfig.getNeedMoneyByTNum(30, 1)), p.Output);
            p.Send("click btn_right");
            p.Send("wait 1");
            // The team mode is picked after btn_right and the pause, before the room is named.
            p.Send("click mode_team");
            p.Send("input input_roomName room01");
            p.Send("click btn_createRoom");
            Assert.True(p.WaitFor("label_roomName: room01"), p.Output);
            Assert.True(p.WaitFor("label_mapName: 欢乐广场"), p.Output);
            List<string> ui = p.Ui();
            Assert.Contains("UI Root/inRoomPanel/seat1/label_name label \"owner01\"", ui);
            Assert.Contains("UI Root/inRoomPanel/seat1/sprite_leader sprite leader", ui);
            foreach (string seat in new[] { "seat2", "seat3", "seat4" })
            {
                // In a single-player room seats 2 to 4 hold AI players already marked as prepared,
                // so the owner's begin button is enabled at once.
                Assert.Contains("UI Root/inRoomPanel/" + seat + "/sprite_ai sprite ai", ui);
                Assert.Contains("UI Root/inRoomPanel/" + seat + "/sprite_prepare sprite prepare", ui);
            }
            Assert.Contains("UI Root/inRoomPanel/players/btn_beginPrepare button enabled", ui);
            lock (world.server.stateLock)
            {
                // The only room on the server keeps the team game mode and the Single battle mode.
                Room room = world.server.dic_rooms.Values.Single().room;
                Assert.Equal(Room.GameMode.team, room.MGameMode);
                Assert.Equal(Room.BattleMode.Single, room.MBattleMode);
            }
        }
    }

    [Fact]
    public void aRoomIsJoinedFromTheListWithItsPasswordLeftAndAVanishedOneLeavesTheList()
    {
        using (World world = new World())
        {
            // Both players use the Old set.
            Player p1 = world.Player("owner01"), p2 = world.Player("guest01");
            enterHall(p1, "owner01", false);
            enterHall(p2, "guest01", false);
            createOld(p1, "open01");
            joinFromList(p2, "open01", false);
            Assert.True(p1.WaitFor("label_name: guest01"), p1.Output);
            p2.Send("click btn_exitRoom");
            // After the guest leaves, the guest's list shows the room with one of four places
            // taken, and the owner's seat2 is empty.
            Assert.NotNull(p2.UiLine("roomItem(Clone)/label_per label \"1/4\""));
            Assert.NotNull(p1.UiLine("seat2/label_name label \"\""));
            p1.Send("click btn_exitRoom");
            Assert.NotNull(p1.UiLine("roomPanel/btn_multi"));
            // The owner was the last one in, so leaving removes the room from the server and from
            // the owner's list.
            Assert.Empty(listed(p1));
            lock (world.server.stateLock)
                Assert.Empty(world.server.dic_rooms);
            // The guest's list still shows open01 from before; clicking it gives ROOMNOTEXIST, and
            // the row is then dropped from the list.
            Assert.NotNull(p2.UiLine("roomItem(Clone)/label_name label \"open01\""));
            p2.Send("click roomItem(Clone)");
            Assert.True(p2.WaitFor("label_title: " + MSGFlag.ROOMNOTEXIST), p2.Output);
            Assert.Empty(listed(p2));

            createOld(p1, "lock01", "1234");
            joinFromList(p2, "lock01", false);
            // Clicking a locked room asks for its password; the right one seats the guest in
            // seat2.
            p2.Send("input input_password 1234");
            Assert.True(p2.WaitFor("label_roomName: lock01"), p2.Output);
            Assert.NotNull(p1.UiLine("seat2/label_name label \"guest01\""));
        }
    }

    [Fact]
    public void aWrongPasswordIsRefused()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01"), p2 = world.Player("guest01");
            enterHall(p1, "owner01", false);
            enterHall(p2, "guest01", false);
            createOld(p1, "lock01", "1234");
            joinFromList(p2, "lock01", false);
            p2.Send("input input_password 4321");
            Assert.True(p2.WaitFor("label_title: " + MSGFlag.PASSWORDWRONG), p2.Output);
            // A wrong password leaves the guest back in the Old set's room panel.
            Assert.NotNull(p2.UiLine("roomPanel/btn_multi"));
        }
    }

    [Fact]
    public void aRoomIsFoundByItsNumber()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01", true), p2 = world.Player("guest01", true);
            enterHall(p1, "owner01", true);
            enterHall(p2, "guest01", true);
            createNew(p1, "room01");
            p2.Send("click btn_multi");
            p2.Send("click btn_roomList");
            // The room number is the id the server gave the room, read under its stateLock.
            p2.Send("input input_searchRoom " + roomId(world, "room01"));
            p2.Send("click btn_searchRoom");
            Assert.NotNull(p2.UiLine("grid_searchRoom/roomItem(Clone)/label_name label \"room01\""));
            // btn_close shuts the result before the next search.
            p2.Send("click btn_close");
            p2.Send("input input_searchRoom 999");
            p2.Send("click btn_searchRoom");
            // A search by number with no match gives Flag.roomIsNotExist, a different message from
            // MSGFlag.ROOMNOTEXIST seen when a listed room has gone.
            Assert.True(p2.WaitFor("label_title: " + Flag.roomIsNotExist), p2.Output);
        }
    }

    [Fact]
    public void aFullRoomIsRefused()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01", true), p2 = world.Player("guest01", true);
            enterHall(p1, "owner01", true);
            enterHall(p2, "guest01", true);
            createNew(p1, "room01", single: true);
            p2.Send("click btn_multi");
            p2.Send("click btn_roomList");
            p2.Send("input input_searchRoom " + roomId(world, "room01"));
            p2.Send("click btn_searchRoom");
            // The single-player room shows 2/2, full, in the search result, and joining it is
            // refused.
            Assert.NotNull(p2.UiLine("grid_searchRoom/roomItem(Clone)/label_nums label \"2/2\""));
            p2.Send("click roomItem(Clone)");
            Assert.True(p2.WaitFor("label_title: " + MSGFlag.ROOMISFULL), p2.Output);
        }
    }

    [Fact]
    public void quickJoinSeatsThePlayerInAWaitingRoom()
    {
        using (World world = new World())
        {
            // A New-set owner and an Old-set guest: quick-join finds the waiting room across sets.
            Player p1 = world.Player("owner01", true), p2 = world.Player("guest01");
            enterHall(p1, "owner01", true);
            enterHall(p2, "guest01", false);
            createNew(p1, "room01");
            p2.Send("click btn_quickJoinRoom");
            Assert.True(p2.WaitFor("label_roomName: room01"), p2.Output);
            Assert.True(p1.WaitFor("label_name: guest01"), p1.Output);
        }
    }

    [Fact]
    public void aReadyRoomIsStartedAndEveryPlayerLoadsTheMap()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01", true), p2 = world.Player("guest01", true);
            enterHall(p1, "owner01", true);
            enterHall(p2, "guest01", true);
            createNew(p1, "room01");
            joinFromList(p2, "room01", true);
            Assert.True(p1.WaitFor("label_name: guest01"), p1.Output);
            // the owner and the joiner both hear the joiner's entrance
            foreach (Player p in new[] { p1, p2 })
                Assert.True(SpinWait.SpinUntil(() => p.Output.Contains("~entrance_"), 20000), p.Output);
            // The guest's btn_begin marks it prepared; only then is the owner's btn_begin enabled.
            p2.Send("click btn_begin");
            Assert.NotNull(p1.UiLine("seat2/sprite_prepare sprite prepare"));
            Assert.NotNull(p1.UiLine("inRoomPanel/btn_begin button enabled"));
            p1.Send("click btn_begin");
            // The map scene's name is Pic_Name of map config 1, read from the server.
            string map = world.server.getMapConfig(1).Pic_Name;
            foreach (Player p in new[] { p1, p2 })
                Assert.True(p.WaitFor("scene: loading") && p.WaitFor("scene: " + map, 60), p.Output);
        }
    }

    [Fact]
    public void theOwnerCannotStartWhileAPlayerIsNotReady()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01", true), p2 = world.Player("guest01", true);
            enterHall(p1, "owner01", true);
            enterHall(p2, "guest01", true);
            createNew(p1, "room01");
            joinFromList(p2, "room01", true);
            Assert.True(p1.WaitFor("label_name: guest01"), p1.Output);
            // The guest has not prepared, so the owner's begin button is disabled and clicking it
            // starts nothing.
            Assert.NotNull(p1.UiLine("inRoomPanel/btn_begin button disabled"));
            p1.Send("click btn_begin");
            Assert.False(p1.WaitFor("scene: loading", 3), p1.Output);
            // One second suffices here, because the three seconds waited for the owner have
            // already passed.
            Assert.False(p2.WaitFor("scene: loading", 1), p2.Output);
        }
    }

    [Fact]
    public void theOwnerKicksPlayersBackToTheList()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01"), p2 = world.Player("guest01", true), p3 = world.Player("guest02");
            enterHall(p1, "owner01", false);
            enterHall(p2, "guest01", true);
            enterHall(p3, "guest02", false);
            createOld(p1, "room01");
            joinFromList(p2, "room01", true);
            Assert.True(p1.WaitFor("label_name: guest01"), p1.Output);
            joinFromList(p3, "room01", false);
            Assert.True(p1.WaitFor("label_name: guest02"), p1.Output);
            // Each tuple is the kicked player, its seat and the panel it returns to: the New-set
            // guest lands on waitingroomPanel, the Old-set guest on roomPanel.
            foreach (var kicked in new[] { Tuple.Create(p2, "seat2", "waitingroomPanel/btn_create"), Tuple.Create(p3, "seat3", "roomPanel/btn_multi") })
            {
                p1.Send("click " + kicked.Item2);
                p1.Send("click btn_kick");
                Assert.True(kicked.Item1.WaitFor("label_title: " + Flag.beKicked), kicked.Item1.Output);
                Assert.NotNull(kicked.Item1.UiLine(kicked.Item3));
                // A kick frees the seat on the owner's screen.
                Assert.NotNull(p1.UiLine(kicked.Item2 + "/label_name label \"\""));
            }
        }
    }

    [Fact]
    public void aSeatFollowsItsPlayersNewOutfitAndShowsItsInfo()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01"), p2 = world.Player("guest01");
            enterHall(p1, "owner01", false);
            enterHall(p2, "guest01", false);
            createOld(p1, "room01");
            joinFromList(p2, "room01", false);
            Assert.True(p1.WaitFor("label_name: guest01"), p1.Output);
            p2.Send("click btn_shop");
            // The guest buys an item in the shop and wears bg_1 from the wardrobe while seated.
            p2.Send("click 星空背景/btn_pay");
            p2.Send("click btn_purchaseOne");
            Assert.True(p2.WaitFor("label_title: " + Flag.purchaseSuccess), p2.Output);
            p2.Send("click btn_closeShop");
            p2.Send("click btn_wardrobe");
            p2.Send("click bg_1");
            p2.Send("click btn_closeWardrobe");
            // The owner's view of seat2 follows the new outfit without any action from the owner.
            Assert.NotNull(p1.UiLine("seat2/roombg sprite bg_1"));
            p1.Send("click seat2");
            // btn_lookInfo, reached by clicking a seat, opens that player's info card with its own
            // close button.
            p1.Send("click btn_lookInfo");
            Assert.NotNull(p1.UiLine("playerInfoItem/label_name label \"guest01\""));
            Assert.NotNull(p1.UiLine("playerInfoItem/btn_close button enabled"));
        }
    }

    [Fact]
    public void theChannelBadgeTheCompetitionButtonAndLeavingTheHall()
    {
        using (World world = new World())
        {
            Player p1 = world.Player("owner01"), p2 = world.Player("guest01", true);
            enterHall(p1, "owner01", false);
            enterHall(p2, "guest01", true);
            // The Old-set hall shows the channel's first star as bright.
            Assert.NotNull(p1.UiLine("channel/star1 sprite star_bright"));
            foreach (Player p in new[] { p1, p2 })
                Assert.NotNull(p.UiLine("channel/label_channelName label \"" + world.server.channels()[0].Name + "\""));
            p2.Send("click btn_competition");
            // The competition button only answers with Flag.funcNotOpen.
            Assert.True(p2.WaitFor("label_title: " + Flag.funcNotOpen), p2.Output);
            // Each set leaves the hall its own way, btn_exitHall for the Old set and
            // btn_changeRole for the New set, and both end in the chooseRole scene.
            p1.Send("click btn_exitHall");
            p2.Send("click btn_changeRole");
            foreach (Player p in new[] { p1, p2 })
                arrive(p, "chooseRole");
        }
    }
}
