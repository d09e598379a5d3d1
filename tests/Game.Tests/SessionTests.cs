/*
 * End-to-end tests run inside a World, which hosts the server and starts Player clients. The
 * clients are driven by text commands (click, input, drag, wait, pause) and checked through their
 * output and UI dump. Helpers put a player in the hall, start a single-player match and read a
 * server Session. Every read or change of server objects happens under world.server.stateLock.
 * Each test builds its own World in a using block, so server and clients are torn down even when
 * an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>
/// What holds in every scene (money pushed by the server, keep-alive, a dropped connection, the
/// music), the match's settings, and the tutorials.
/// </summary>
public class SessionTests
{
    /// <summary>
    /// Leaves the player already in the hall. The tutorial tests pass newSet false to run the Old
    /// set, whose first hall visit starts the hall tutorial.
    /// </summary>
    private static Player inHall(World world, string name = "p1", bool newSet = true)
    {
        Player p = world.Player(name, newSet);
        p.EnterHall(null, newSet);
        return p;
    }

    /// <summary>A single-player match (new set) against the server's AI players, from the hall.</summary>
    private static void toMatch(Player p)
    {
        p.Send("click btn_single");
        p.Send("input input_roomName 单人房间");
        p.Send("click btn_createRoom");
        // The begin button is confirmed enabled before it is clicked, so a click on a
        // still-disabled button cannot make the scene wait fail for the wrong reason.
        Assert.NotNull(p.UiLine("btn_begin button enabled"));
        p.Send("click btn_begin");
        Assert.True(p.WaitFor("scene: map_forest_"), p.Output);
    }

    /// <summary>The server's session of the only player who logged in.</summary>
    private static Session session(World world)
    {
        // Single both picks the session and proves there is exactly one logged-in session.
        // Sessions whose account is null are left out, so connections that never logged in do not
        // break it.
        lock (world.server.stateLock)
            return world.server.ls_sessions.Single(s => s.account != null);
    }

    /// <summary>
    /// Read under the lock because the server writes it. default(DateTime) stands for a session not
    /// yet verified, which the keep-alive test loops on.
    /// </summary>
    private static DateTime verifiedAt(World world, Session s)
    {
        lock (world.server.stateLock)
            return s.verifiedAt;
    }

    [Fact]
    public void moneyPushedByTheServerShowsOnTheLabels()
    {
        using (World world = new World())
        {
            Player p = inHall(world);
            // The login's own balance of 2000 is seen first, so the later 2345 can only come from
            // the push below.
            Assert.True(p.WaitFor("label_coin: 2000"), p.Output);
            Session s = session(world);
            // The values are set and sendMoney is called inside one lock, so the push carries
            // exactly these values.
            lock (world.server.stateLock)
            {
                s.account.info.Money = 2345;
                s.account.info.Diamond = 67;
                world.server.sendMoney(s.account);
            }
            Assert.True(p.WaitFor("label_coin: 2345"), p.Output);
            Assert.True(p.WaitFor("label_diamond: 67"), p.Output);
        }
    }

    [Fact]
    public void aQuietClientSaysItIsStillThere()
    {
        using (World world = new World())
        {
            Player p = inHall(world);
            Session s = session(world);
            // The client is idle from here. The loop waits up to 75 s for the first verification,
            // and the assert requires it more than 25 s later, so it must come from the idle
            // keep-alive and not from the login.
            DateTime quiet = DateTime.Now;
            for (DateTime end = DateTime.Now.AddSeconds(75); verifiedAt(world, s) == default(DateTime) && DateTime.Now < end; )
                Thread.Sleep(500);
            Assert.True(verifiedAt(world, s) - quiet > TimeSpan.FromSeconds(25), p.Output);
        }
    }

    [Fact]
    public void inAMatchTheOthersSeeAPlayerLeaveTheScreenAndComeBack()
    {
        using (World world = new World())
        {
            Player p1 = inHall(world, "p1");
            p1.Send("click btn_multi");
            p1.Send("click btn_create");
            p1.Send("input input_roomName 双人房间");
            p1.Send("click btn_createRoom");
            Assert.True(p1.WaitFor("label_roomName: 双人房间"), p1.Output);
            Player p2 = inHall(world, "p2");
            p2.Send("click btn_multi");
            p2.Send("click btn_roomList");
            Assert.NotNull(p2.UiLine("roomItem(Clone)"));
            p2.Send("click roomItem(Clone)");
            Assert.NotNull(p2.UiLine("btn_begin button enabled"));
            p2.Send("click btn_begin");
            Assert.NotNull(p1.UiLine("seat2/sprite_prepare sprite prepare"));
            p1.Send("click btn_begin");
            Assert.True(p1.WaitFor("scene: map_forest_", 60), p1.Output);
            Assert.True(p2.WaitFor("scene: map_forest_", 60), p2.Output);
            Session s1;
            // First, not Single, because two sessions have accounts; the test takes the first as
            // p1's.
            lock (world.server.stateLock)
                s1 = world.server.ls_sessions.First(s => s.account != null);
            // The verification time before the pause, compared after resume to show that p1's
            // client spoke to the server again.
            DateTime before = verifiedAt(world, s1);

            Assert.NotNull(p2.UiLine("player1/label_name"));
            // Pausing p1's client must put the trusteeship sprite on p1's seat in p2's view, and
            // resuming must clear it within 10 s.
            p1.Send("pause");
            Assert.NotNull(p2.UiLine("player1/sprite_trusteeship sprite trusteeship"));
            p1.Send("resume");
            // Polls p2's UI every 200 ms until the sprite is gone or 10 s pass; the assert below
            // then tells which happened.
            for (DateTime end = DateTime.Now.AddSeconds(10); p2.Ui().Any(l => l.Contains("player1/sprite_trusteeship")) && DateTime.Now < end; )
                Thread.Sleep(200);
            Assert.DoesNotContain(p2.Ui(), l => l.Contains("player1/sprite_trusteeship"));
            Assert.True(verifiedAt(world, s1) > before, p1.Output);
        }
    }

    [Fact]
    public void aDroppedConnectionSaysSoAndGoesBackToTheStart()
    {
        using (World world = new World())
        {
            Player p = inHall(world);
            // Any coin label means the hall has its data before the server closes the session.
            Assert.True(p.WaitFor("label_coin: "), p.Output);
            lock (world.server.stateLock)
                session(world).close();
            Assert.True(p.WaitFor("label_title: " + Flag.connectClose), p.Output);
            p.Send("click msgBox/btn_confirm");
            Assert.True(p.WaitFor("scene: welcome"), p.Output);
            Assert.True(p.WaitFor("scene: login", 60), p.Output);
            p.Send("click btn_login");
            Assert.True(p.WaitFor("scene: hall"), p.Output);
        }
    }

    [Fact]
    public void eachSceneHasItsMusicAndTheRolesTheirVoices()
    {
        using (World world = new World())
        {
            Player p = world.Player("p1", true);
            Assert.True(p.WaitFor("sound: bgSound", 60), p.Output);
            Assert.True(p.WaitFor("scene: login", 60), p.Output);
            p.EnterHall(null, true);
            Assert.True(p.WaitFor("sound: hall"), p.Output);
            toMatch(p);
            Assert.True(p.WaitFor("sound: map_forest_"), p.Output);
            // Waits up to 60 s for any output with a tilde, the mark the role voice names carry
            // (boy~choose_, girl~choose_).
            Assert.True(p.WaitFor("~", 60), p.Output);
        }
    }

    [Fact]
    public void aMissingSoundBundleStopsNoLaterSound()
    {
        using (World world = new World())
        {
            Player p = world.Player("p1", true);
            Assert.True(p.WaitFor("scene: login", 60), p.Output);
            // Deletes the boy's voice files and the hall bundle once login is up, so both are
            // missing when choose role and the hall load them.
            string sounds = Path.Combine(p.home, "persistent", "sounds");
            foreach (string f in Directory.GetFiles(sounds, "boy~choose_*").Append(Path.Combine(sounds, "hall.assetbundle")))
                File.Delete(f);
            p.Ui();
            p.Send("click btn_login");
            Assert.True(p.WaitFor("www.error", 60), p.Output);
            p.Send("click btn_next");
            Assert.True(p.WaitFor("sound: girl~choose_"), p.Output);
            p.Send("click btn_random");
            p.Send("click btn_enterhall");
            Assert.True(p.WaitFor("scene: hall", 60), p.Output);
            p.Send("wait 2");
            p.Ui();
            Assert.DoesNotContain("Exception", p.Output);
        }
    }

    [Fact]
    public void theMatchSettingsMuteTurnTheViewZoomAndCoolTheCardButtonDown()
    {
        using (World world = new World())
        {
            Player p = inHall(world);
            toMatch(p);
            // The first match sound is waited for, so sounds from before muting never fall in the
            // part of the output checked at the end.
            Assert.True(p.WaitFor("sound: "), p.Output);
            p.Send("click btn_setting");
            p.Send("click btn_sound");
            Assert.NotNull(p.UiLine("btn_sound/spriteSound sprite mute"));
            // Output length at the moment of muting; only the text after it is searched for sound
            // lines.
            int muted = p.Output.Length;
            p.Send("click btn_changeViewState");
            // Each click flips the view sprite between the two view names, checked in both
            // directions.
            Assert.NotNull(p.UiLine("sprite_view sprite " + Flag.suodingshijiaoName));
            p.Send("click btn_changeViewState");
            Assert.NotNull(p.UiLine("sprite_view sprite " + Flag.youdongshijiaoName));
            p.Send("click btn_zoomIn");
            Assert.NotNull(p.UiLine("gameInfoController/btn_zoom button enabled"));
            p.Send("click btn_changeCard");
            // Using the card button must start its countdown label and disable the button.
            Assert.True(p.WaitFor("label_num: 换牌(29)s"), p.Output);
            Assert.NotNull(p.UiLine("btn_changeCard button disabled"));
            Assert.DoesNotContain("sound: ", p.Output.Substring(muted));
        }
    }

    /// <summary>The hall tutorial, a tap at a time, to its match (the Old set's hall on a first visit).</summary>
    private static void hallTutorial(Player p)
    {
        Assert.True(p.WaitFor("label_des: 欢迎来到开心刮刮乐"), p.Output);
        p.Send("click trigger_border");
        Assert.True(p.WaitFor("label_des: 可以[FFD700]←[-]或者[FFD700]→[-]旋转角色"), p.Output);
        p.Send("click trigger_shadow");
        Assert.True(p.WaitFor("label_des: 这是当前大厅的[FFD700]房间列表[-]"), p.Output);
        // The hall tutorial flag is already saved in playerprefs.txt here, right after the
        // room-list step and before the tutorial's end.
        Assert.Contains(Flag.isHallTurorial, File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
        p.Send("click trigger_border");
        Assert.True(p.WaitFor("label_des: 点击[FFD700]人机对战[-]"), p.Output);
        p.Send("click trigger_border");
        Assert.True(p.WaitFor("label_des: 这里可以选择游戏地图"), p.Output);
        p.Send("click trigger_border");
        p.Send("wait 1");
        Assert.True(p.WaitFor("label_des: 当前游戏模式[FFD700]生存模式[-]"), p.Output);
        p.Send("click trigger_border");
        Assert.True(p.WaitFor("label_des: 点击[FFD700]创建房间[-]"), p.Output);
        p.Send("click trigger_border");
        Assert.True(p.WaitFor("label_des: 所有玩家准备好后便可以[FFD700]开始游戏[-]"), p.Output);
        Assert.NotNull(p.UiLine("label_mapName label \"欢乐广场\""));
        p.Send("wait 1");
        p.Send("click trigger_border");
        // The tutorial's match is map_forest_2, unlike toMatch, which accepts any map_forest_
        // scene.
        Assert.True(p.WaitFor("scene: map_forest_2", 60), p.Output);
    }

    [Fact]
    public void theHallTutorialWalksThroughTheHallToTheFirstMatchOnce()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "p1", false);
            hallTutorial(p);
            // The new player has the same name and, with it, the same persistent folder. So the
            // saved flag must keep the welcome hint away on this second hall visit.
            p.Dispose();

            p = world.Player("p1", false);
            Assert.True(p.WaitFor("scene: login", 60), p.Output);
            p.Send("wait 1");
            p.Send("click loginPanel/btn_login");
            Assert.True(p.WaitFor("scene: chooseRole"), p.Output);
            Assert.NotNull(p.UiLine("channel(Clone)"));
            p.Send("click channel(Clone)");
            Assert.True(p.WaitFor("scene: hall"), p.Output);
            Assert.True(p.WaitFor("label_coin: "), p.Output);
            Assert.DoesNotContain(p.Ui(), l => l.Contains("欢迎来到开心刮刮乐"));
        }
    }

    // the order card the tutorial frames (the second of the row) and the turn's card
    private const string orderCard2 = "drag 480 440 520 300 560 440 600 300 640 440";
    /// <summary>
    /// Both drags zigzag between y 440 and 300 in x steps of 40. turnCard is orderCard2 moved 80 to
    /// the right.
    /// </summary>
    private const string turnCard = "drag 560 440 600 300 640 440 680 300 720 440";

    /// <summary>The player's turn: its card lands, and is scratched.</summary>
    private static void scratch(Player p)
    {
        // The drag waits for the card label, then 1.5 s more.
        Assert.True(p.WaitFor("label_card: ", 60), p.Output);
        p.Send("wait 1.5");
        p.Send(turnCard);
    }

    [Fact]
    public void theGameTutorialTakesThePlayerThroughItsFirstMatch()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "p1", false);
            hallTutorial(p);
            Assert.True(p.WaitFor("label_des: 欢迎进入游戏中", 60), p.Output);
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: [FFD700]刮擦[-]当前牌", 60), p.Output);
            // Four card labels must show before the second order card is dragged.
            for (int card = 0; card < 4; card++)
                Assert.True(p.WaitFor("label_card: "), p.Output);
            p.Send("wait 1");
            p.Send(orderCard2);
            scratch(p);

            // turn 2: a bomb on the road, then the card
            Assert.True(p.WaitFor("label_des: 我们可以使用道具攻击其他玩家", 90), p.Output);
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: 往[FFD700]→和↑拖动屏幕[-]"), p.Output);
            p.Send("click trigger_border");
            Assert.NotNull(p.UiLine("block(Clone)/picture sprite bbomb"));
            p.Send(turnCard);

            // turn 3: a snail card on the nearest player, then the card, onto the car
            Assert.True(p.WaitFor("label_des: [FFD700]往←拖动道具栏[-]", 90), p.Output);
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: [FFD700]点击玩家[-]"), p.Output);
            p.Send("click trigger_border");
            p.Send("wait 2");
            p.Send(turnCard);
            Assert.True(p.WaitFor("label_des: 行走时有可能会[FFD700]遭遇路障[-]", 60), p.Output);
            p.Send("click trigger_shadow");
            // Turns 4 to 6 are plain scratches with no hint.
            for (int turn = 4; turn <= 6; turn++)
                scratch(p);

            // turn 7: the conman card on oneself; turn 8: the number 4 meets a player, who is made to step back
            Assert.True(p.WaitFor("label_des: [FFD700]使用老千卡[-]可以随意选择一个数字", 120), p.Output);
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: [FFD700]点击自身角色[-]"), p.Output);
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: 这次我们使用[FFD700]数字4[-]", 90), p.Output);
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: 遭遇玩家时[FFD700]可以选择一个事件[-]让玩家执行", 60), p.Output);
            p.Send("click trigger_border");

            // turn 9: the tiger, the last step
            scratch(p);
            Assert.True(p.WaitFor("label_des: 遭遇老虎,[FFD700]后退4步[-]", 60), p.Output);
            // The game tutorial flag is saved by the time the tiger hint shows.
            Assert.Contains(Flag.isGameurorial, File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
            p.Send("click trigger_shadow");
        }
    }

    [Fact]
    public void theDressTutorialPutsOnTheTrialOutfitTheFirstMatchBrought()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "p1", false);
            hallTutorial(p);
            Assert.True(p.WaitFor("label_des: 欢迎进入游戏中", 60), p.Output);
            // Leaving the first match at once is enough: back in the hall, the trial outfit is
            // given and the dress tutorial starts.
            p.Send("click btn_leave");
            p.Send("wait 1");
            p.Send("click msgBox/btn_confirm");
            Assert.True(p.WaitFor("scene: hall", 60), p.Output);
            Assert.True(p.WaitFor("label_des: 恭喜你,获得系统随机赠送一套3天试用的装扮"), p.Output);
            p.Send("wait 2");
            p.Send("click trigger_border");
            Assert.True(p.WaitFor("label_des: [FFD700]点击装扮[-]"), p.Output);
            p.Send("click trigger_border");
            // The hasEquip sprite shows the trial outfit is worn, and the dress tutorial flag is
            // saved.
            Assert.NotNull(p.UiLine("sprite_hasEquip sprite hasEquip"));
            Assert.Contains(Flag.isDressTurorial, File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
        }
    }
}
