/*
 * Plays matches through client players and checks them against the server's Match, read under
 * world.server.stateLock. Helpers set up a single-player room with AI seats, or a two-player room,
 * and take the players past the order cards. Each turn's number then comes from printed
 * "label_card: " lines. next keeps a per-player mark of the output line just past its last hit, so
 * successive waits use up lines in order instead of matching one line again. Cards are scratched
 * with fixed drag gestures, and the tests predict where pawns land with MatchBoard.walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>The match: from the room's start through the order, the turns, props and board events to the scores and back to the hall.</summary>
public class MatchTests
{
    /// <summary>
    /// The scene name of the first map. twoPlayerMatch waits for it after both players start.
    /// </summary>
    private const string map1 = "map_forest_1";
    // a drag across the turn's scratch card (it lands at destpos) and across the first order card
    private const string scratchCard = "drag 560 440 600 300 640 440 680 300 720 440";
    private const string scratchOrderCard = "drag 260 440 300 300 340 440 380 300 420 440";

    /// <summary>
    /// For each player, the index in its output lines just past the last line next matched; a
    /// player not yet in the map counts from 0. It is locked because the two-player test calls next
    /// from a second thread.
    /// </summary>
    private readonly Dictionary<Player, int> marks = new Dictionary<Player, int>();

    /// <summary>The next printed line (after the last one found) that holds one of the texts, or null.</summary>
    private string next(Player p, double seconds, params string[] texts)
    {
        int mark;
        // TryGetValue leaves mark at 0 for a player not yet in the map.
        lock (marks)
            marks.TryGetValue(p, out mark);
        // Polls every 50 ms until the deadline. It splits the whole Output again on each pass
        // because the output keeps growing.
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
        {
            string[] lines = p.Output.Split('\n');
            for (int i = mark; i < lines.Length; i++)
            {
                if (texts.Any(t => lines[i].Contains(t)))
                {
                    lock (marks)
                        marks[p] = i + 1;
                    return lines[i];
                }
            }
        }
        // On timeout the mark stays where it was.
        return null;
    }

    private void see(Player p, string text, double seconds = 30)
    {
        Assert.True(next(p, seconds, text) != null, "no " + text + " in:\n" + p.Output);
    }

    /// <summary>A new player (the New set) in the hall.</summary>
    private Player inHall(World world, string name)
    {
        Player p = world.Player(name, true);
        // Its second argument is true, the same set as world.Player's.
        p.EnterHall(name, true);
        see(p, "scene: hall");
        return p;
    }

    /// <summary>A single-player room (the player and AI seats) on a map of map.xml, the first by default, started.</summary>
    private Player singleMatch(World world, string name, int mapId = 1)
    {
        // Name is what the map strip's card is tapped by, and Pic_Name is the scene that must
        // load.
        MapConfigModel map = world.server.getMapConfig(mapId);
        Player p = inHall(world, name);
        p.Send("click btn_single");
        // the map strip starts on the first map; a tap on another map's card centres it
        if (mapId != 1)
        {
            p.Send("click " + map.Name);
            p.Send("wait 1");
        }
        p.Send("input input_roomName room01");
        p.Send("click btn_createRoom");
        see(p, "label_roomName: room01");
        // The owner's begin button must be enabled before it is clicked.
        Assert.True(shows(p, l => l.Contains("inRoomPanel/btn_begin button enabled")), p.Output);
        p.Send("click btn_begin");
        see(p, "scene: " + map.Pic_Name, 60);
        return p;
    }

    /// <summary>The order cards come, one a player, and the player scratches the first.</summary>
    private void order(Player p, int players)
    {
        // Each see uses up one label_card line, so the first players card lines are taken as order
        // cards.
        for (int i = 0; i < players; i++)
            see(p, "label_card: ", 40);
        p.Send("wait 1");
        p.Send(scratchOrderCard);
    }

    /// <summary>The player's turn: its card shows the number, and can be scratched once it has landed.</summary>
    private int myTurn(Player p, double seconds = 60)
    {
        string line = next(p, seconds, "label_card: ");
        Assert.True(line != null, p.Output);
        // Gives the card time to land before the caller scratches it.
        p.Send("wait 1.5");
        // The number follows the first ": ". For example, "label_card: 4" gives 4. A non-numeric
        // value throws.
        return int.Parse(line.Substring(line.IndexOf(": ") + 2));
    }

    /// <summary>Two players in a room on the first map, started, each past its order card.</summary>
    private Player[] twoPlayerMatch(World world)
    {
        Player p1 = inHall(world, "owner01"), p2 = inHall(world, "guest01");
        p1.Send("click btn_multi");
        p1.Send("click btn_create");
        p1.Send("input input_roomName room01");
        p1.Send("click btn_createRoom");
        see(p1, "label_roomName: room01");
        // The guest opens the room list, steps on with btn_next, and must see room01 listed before
        // it joins.
        p2.Send("click btn_multi");
        p2.Send("click btn_roomList");
        p2.Send("click btn_next");
        Assert.True(shows(p2, l => l.Contains("roomItem(Clone)/label_name label \"room01\"")), p2.Output);
        p2.Send("click roomItem(Clone)");
        see(p1, "label_name: guest01");
        // The guest's begin comes first. Only then is the owner's begin button checked for being
        // enabled.
        p2.Send("click btn_begin");
        Assert.True(shows(p1, l => l.Contains("inRoomPanel/btn_begin button enabled")), p1.Output);
        p1.Send("click btn_begin");
        foreach (Player p in new[] { p1, p2 })
        {
            see(p, "scene: " + map1, 60);
            order(p, 2);
        }
        // Waits up to 20 seconds until the server has both players in its turn order, which means
        // both order cards have arrived.
        Assert.True(SpinWait.SpinUntil(() => server(world, m => m.ls_turnOrder.Count) == 2, 20000));
        return new[] { p1, p2 };
    }

    private static T server<T>(World world, Func<Match, T> read)
    {
        // Single throws unless exactly one match exists.
        lock (world.server.stateLock)
            return read(world.server.ls_matches.Single());
    }

    /// <summary>The steps (1 to 6) that walk from one tile to another before the fork, or 0.</summary>
    private static int stepsTo(MatchBoard.Tile from, MatchBoard.Tile to)
    {
        // Walks 1 to 6 steps and returns the first count that lands on the target. A tile three
        // steps ahead misses at 1 and 2 and returns 3.
        for (int steps = 1; steps <= 6; steps++)
            if (MatchBoard.walk(from, steps, null) == to)
                return steps;
        return 0;
    }

    /// <summary>
    /// Returns the Match itself; its fields are read later under the caller's own locks.
    /// </summary>
    private static Match match(World world)
    {
        lock (world.server.stateLock)
            return world.server.ls_matches.Single();
    }

    private static string playerId(World world, string name)
    {
        lock (world.server.stateLock)
            return world.server.getAccountByName(name).info.Id;
    }

    private static int tileOf(World world, string name)
    {
        Match m = match(world);
        // playerId takes the same lock again inside, which a Monitor allows on the same thread.
        lock (world.server.stateLock)
            return m.dic_positions[playerId(world, name)].id;
    }

    private static string roleOf(World world, string name)
    {
        lock (world.server.stateLock)
            return world.server.getAccountByName(name).info.RoleID;
    }

    /// <summary>Plays the player's turns (scratching each card) until the scores show; each row's name, result and coins.</summary>
    private Dictionary<string, string[]> playToTheScores(Player p)
    {
        while (true)
        {
            // Waits up to 90 seconds for the next turn card or the first score row, whichever
            // comes first.
            string line = next(p, 90, "label_card: ", "label_victory1: ");
            Assert.True(line != null, p.Output);
            if (line.StartsWith("label_card: "))
            {
                p.Send("wait 1.5");
                p.Send(scratchCard);
                continue;
            }
            // Gives the remaining score rows time to print.
            Thread.Sleep(1000);
            List<string> lines = p.Output.Split('\n').ToList();
            // Takes the latest line with that label and returns the text after "label: ". For
            // example, "label_coin2: -30" gives "-30".
            Func<string, string> last = label => lines.Last(l => l.StartsWith(label + ": ")).Substring(label.Length + 2);
            Dictionary<string, string[]> scores = new Dictionary<string, string[]>();
            // Rows are numbered from 1 for as long as a label_nameN line exists in the whole
            // output. Each row is keyed by its name and holds the result and the coins.
            for (int row = 1; lines.Any(l => l.StartsWith("label_name" + row + ": ")); row++)
                scores[last("label_name" + row)] = new[] { last("label_victory" + row), last("label_coin" + row) };
            return scores;
        }
    }

    [Fact]
    public void theMatchLoadsThePawnsOnTheirBeginTilesAndTheBlocksThenTellsTheServerItIsReady()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            Match m = match(world);
            see(p, "roleName: tester01");
            // PlayInfos[1] is the AI seat, and its name must show as well.
            see(p, "roleName: " + m.gameInfo.PlayInfos[1].Name);
            // The player's pawn starts on the begin tile named P1.
            Assert.Equal(m.board.dic_begins["P1"], m.dic_positions[playerId(world, "tester01")]);
            see(p, "label_state: " + Flag.orderingState, 30);
            Assert.Equal(Match.Phase.Ordering, m.phase);
            List<string> blocks = p.Ui().Where(l => l.StartsWith("block(Clone)/picture sprite ")).ToList();
            Assert.NotEmpty(blocks);
            // The set of block sprites shown must equal the set of block keys on the server; both
            // sides are sorted before the comparison.
            Assert.Equal(m.gameInfo.Dic_blocks.Values.Select(b => b.Key).OrderBy(b => b), blocks.Select(l => l.Split(' ').Last()).OrderBy(b => b));
        }
    }

    [Fact]
    public void scratchingAnOrderCardSendsTheOrderAndTheTurnsFollowIt()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            // A turn countdown must start within 8 seconds of the scratch.
            see(p, "label_count: ", 8);
            Match m = match(world);
            Assert.Contains(playerId(world, "tester01"), m.orderedPlayers);
            // The turn order lists the player ids by ascending order value, and the first of them
            // plays first.
            Assert.Equal(m.dic_orders.OrderBy(o => o.Value).Select(o => o.Key), m.ls_turnOrder);
            Assert.Equal(m.ls_turnOrder[0], m.current);
        }
    }

    [Fact]
    public void aTurnScratchesTheNumberAndThePawnWalksItThenTheNextPlayerPlays()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            int num = myTurn(p);
            Match m = match(world);
            // The tile is recorded before the scratch, so the walk can be predicted from it.
            int begin = tileOf(world, "tester01");
            p.Send(scratchCard);
            // The role's sound carries the scratched number after "~".
            see(p, "sound: " + roleOf(world, "tester01") + "~" + num);
            // Leaves time for the pawn's walk to finish.
            Thread.Sleep(4000);
            lock (world.server.stateLock)
                Assert.Equal(MatchBoard.walk(m.board.getTile(begin), num, null).id, m.dic_positions[playerId(world, "tester01")].id);
            Assert.True(SpinWait.SpinUntil(() => m.current != playerId(world, "tester01"), 10000));
        }
    }

    [Fact]
    public void aSinglePlayerMatchEndsWithTheScoresAndTheRoomReopensInTheHall()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            // the match's time counts the seconds the app spends in the background
            myTurn(p);
            // The time is measured from the end of the first turn card.
            DateTime played = DateTime.Now;
            p.Send("pause");
            p.Send("wait 15");
            p.Send("resume");
            Dictionary<string, string[]> scores = playToTheScores(p);
            string usetime = p.Output.Split('\n').Last(l => l.StartsWith("label_usetime: "));
            // The shown time comes after the 15-character "label_usetime: " prefix as mm:ss. It
            // must cover the time since the first turn, with 4 seconds of slack, so the 15 paused
            // seconds are counted.
            Assert.True(TimeSpan.ParseExact(usetime.Substring(15), "mm\\:ss", null) >= DateTime.Now - played - TimeSpan.FromSeconds(4), usetime);
            Assert.Equal(2, scores.Count);
            Assert.Single(scores.Values, s => s[0] == Flag.scoreItemVictName);
            int won = int.Parse(scores["tester01"][1]);
            // A player wins coins exactly when its row shows the victory result.
            Assert.Equal(scores["tester01"][0] == Flag.scoreItemVictName, won > 0);
            p.Send("click btn_toHall");
            see(p, "scene: hall", 60);
            see(p, "label_roomName: room01");
            lock (world.server.stateLock)
            {
                // The account's money must equal GameConfig.getCoin(2000, won), and the room must
                // be back to Waiting.
                Assert.Equal(GameConfig.getCoin(2000, won), world.server.getAccountByName("tester01").info.Money);
                Assert.Equal(Room.RoomState.Waiting, world.server.dic_rooms.Values.Single().room.MRoomState);
            }
            p.Send("click btn_exitRoom");
            // After leaving the room, the record label shows the win string or the loss string,
            // whichever matches won.
            Assert.True(shows(p, l => l.EndsWith("playerInfo/label_vicAndfail label \"" + (won > 0 ? "1胜0败" : "0胜1败") + "\"")), p.Output);
        }
    }

    [Fact]
    public void twoPlayersPlayOneMatchToTheScoresAndBackToTheirRoom()
    {
        using (World world = new World())
        {
            Player[] ps = twoPlayerMatch(world);
            Player p1 = ps[0], p2 = ps[1];
            Dictionary<string, string[]> scores2 = null;
            Exception failed = null;
            // p2 plays on its own thread because both players' turns must be scratched while the
            // match runs. A failure there is kept and checked after Join, so it fails this test.
            Thread t = new Thread(() =>
            {
                try { scores2 = playToTheScores(p2); }
                catch (Exception e) { failed = e; }
            });
            t.Start();
            Dictionary<string, string[]> scores1 = playToTheScores(p1);
            t.Join();
            Assert.Null(failed);
            // Both players must see the same rows.
            Assert.Equal(scores1["owner01"], scores2["owner01"]);
            Assert.Equal(scores1["guest01"], scores2["guest01"]);
            Assert.NotEqual(scores1["owner01"][0], scores1["guest01"][0]);
            // The two results differ and the coins sum to zero, so what one player wins the other
            // loses.
            Assert.Equal(0, int.Parse(scores1["owner01"][1]) + int.Parse(scores1["guest01"][1]));
            foreach (Player p in ps)
            {
                p.Send("click btn_toHall");
                see(p, "scene: hall", 60);
                see(p, "label_roomName: room01");
            }
        }
    }

    /// <summary>The tile of the player's pawn in the server's match.</summary>
    private static MatchBoard.Tile at(World world, string id)
    {
        return server(world, m => m.dic_positions[id]);
    }

    /// <summary>A player's pawn as the map names it: its seat's path (P1, P2).</summary>
    private static string pawn(World world, string id)
    {
        return server(world, m => m.gameInfo.Dic_path[id]);
    }

    private static bool inRange(MatchBoard.Tile a, MatchBoard.Tile b, float range)
    {
        // Distance on the x–z plane must be strictly less than half the range minus 0.1. With a
        // range of 10, that is below 4.9.
        return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z)) < range * 0.5f - 0.1f;
    }

    /// <summary>The player taps a prop card of its hand, then the target (a pawn or a tile).</summary>
    private void useProp(Player p, string card, string target, string name)
    {
        p.Send("click " + card);
        p.Send("tap " + target);
        // The usage line must print. Then the next label_card line is used up, and the caller
        // scratches that card.
        see(p, "使用了 " + name);
        see(p, "label_card: ");
    }

    /// <summary>Whether a `ui` line that matches shows within the time.</summary>
    private static bool shows(Player p, Func<string, bool> match, double seconds = 10)
    {
        // Polls the UI dump until a line matches, by default for up to 10 seconds.
        return SpinWait.SpinUntil(() => p.Ui().Any(match), TimeSpan.FromSeconds(seconds));
    }

    [Fact]
    public void propCardsAreUsedOnARoadTileOnAnotherPlayerAndOnOneself()
    {
        using (World world = new World())
        {
            // the square's longer road and three AI seats: some AI stays near long enough for the snail
            Player p = singleMatch(world, "tester01", 2);
            // Map 2 has the player and three AI seats, so four order cards come.
            order(p, 4);
            string me = playerId(world, "tester01");
            List<string> used = new List<string>();
            while (used.Count < 3)
            {
                myTurn(p);
                // The index in PlayInfos of the first other pawn within range 10 of the player's
                // pawn, or -1.
                int near = server(world, m => Array.FindIndex(m.gameInfo.PlayInfos, i => i.PlayerID != me && inRange(m.dic_positions[me], m.dic_positions[i.PlayerID], 10)));
                if (!used.Contains("snailCard") && near >= 0)
                {
                    string ai = server(world, m => m.gameInfo.PlayInfos[near].PlayerID);
                    useProp(p, "snailCard", pawn(world, ai), "蜗牛卡");
                    Assert.True(server(world, m => m.hasBuff(ai, "step", false)));
                    // Seat n shows as player(n+1) in the UI, so the snail buff appears under that
                    // AI's entry.
                    Assert.True(shows(p, l => l.Contains("player" + (near + 1) + "/buffs/grid/buff(Clone)/sprite_buff sprite snail")), p.Output);
                    used.Add("snailCard");
                }
                else if (!used.Contains("bombCard"))
                {
                    // a free tile in range off the player's walk: its own bomb would put it to sleep while the AIs run to the end
                    int ahead = server(world, m => m.board.ls_tiles.First(t => inRange(m.dic_positions[me], t, 10) && !m.gameInfo.Dic_blocks.ContainsKey(t.id)
                        && !m.dic_positions.Values.Contains(t) && Enumerable.Range(1, 6).All(k => MatchBoard.walk(m.dic_positions[me], k, null) != t)).id);
                    useProp(p, "bombCard", "way" + ahead, "炸弹卡");
                    // The block holds the bomb key and the id of the player who placed it, and the
                    // card has left the hand.
                    Assert.Equal(new KeyValuePair<string, string>("bbomb", me), server(world, m => m.gameInfo.Dic_blocks[ahead]));
                    Assert.True(shows(p, l => l.EndsWith("/picture sprite bbomb")), p.Output);
                    Assert.DoesNotContain(p.Ui(), l => l.Contains("grid/bombCard/"));
                    used.Add("bombCard");
                }
                else if (!used.Contains("safeCard"))
                {
                    useProp(p, "safeCard", pawn(world, me), "护盾卡");
                    Assert.True(server(world, m => m.hasBuff(me, "defend", false)));
                    // The player is seat 1, so its own shield shows under player1.
                    Assert.True(shows(p, l => l.Contains("player1/buffs/grid/buff(Clone)/sprite_buff sprite safe")), p.Output);
                    used.Add("safeCard");
                }
                p.Send("wait 1");
                // One prop per turn; the turn's card is scratched before the loop waits for the
                // next one.
                p.Send(scratchCard);
            }
        }
    }

    [Fact]
    public void aPropCardIsRefusedForATargetOutOfItsRange()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            myTurn(p);
            p.Send("click bombCard");
            // The map's end tile lies out of the bomb's range.
            p.Send("tap way" + server(world, m => m.board.end.id));
            see(p, "label_title: " + Flag.targetIsToFar);
            // No block belongs to the player, and the bomb card is still in its hand.
            Assert.DoesNotContain(playerId(world, "tester01"), server(world, m => m.gameInfo.Dic_blocks.Values.Select(b => b.Value).ToList()));
            Assert.Contains(p.Ui(), l => l.Contains("grid/bombCard/sprite_prop"));
        }
    }

    [Fact]
    public void aPickedNumberWalksOntoADoublingSphereOrABlockOrAPawn()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            string me = playerId(world, "tester01");
            myTurn(p);
            // The conman card used on itself gives its next turn number buttons to pick from.
            useProp(p, "conmanCard", pawn(world, me), "老千卡");
            p.Send("wait 1");
            p.Send(scratchCard);
            myTurn(p);
            Assert.True(shows(p, l => l.EndsWith("num3/label_num3 label \"3\"")), p.Output);
            MatchBoard.Tile from = at(world, me);
            // An unused time sphere reachable in 1 to 6 steps, if there is one; otherwise the tile
            // right after the player's own.
            MatchBoard.Tile target = server(world, m => m.board.ls_tiles.FirstOrDefault(t => t.isTimeSphere && !m.usedSpheres.Contains(t.id) && stepsTo(from, t) > 0)) ?? from.ls_next[0];
            bool pawnThere = server(world, m => m.dic_positions.Values.Contains(target));
            // A bomb goes only on a tile without a pawn; a tile with a pawn on it leads to the
            // meeting instead.
            if (!pawnThere)
                useProp(p, "bombCard", "way" + target.id, "炸弹卡");
            p.Send("click num" + stepsTo(from, target));
            if (pawnThere)
            {
                // On meeting a pawn, the player picks an option and must see its own choice
                // printed.
                see(p, "偶遇");
                p.Send("wait 1");
                p.Send("click 自己前进3步");
                see(p, "选择了 自己前进3步");
                return;
            }
            see(p, "踩到炸弹");
            // Stepping on its own bomb gives the player the stop buff.
            Assert.True(server(world, m => m.hasBuff(me, "stop", false)));
            // the multiplier's label may print before the bomb's line, in the same frame
            if (target.isTimeSphere)
                Assert.True(SpinWait.SpinUntil(() => p.Output.Contains("label_times: " + server(world, m => m.curTime)), 10000), p.Output);
            // the sleep shows at the player's next turn, unless an AI reaches the end before it
            Assert.True(next(p, 40, "睡着了", "label_victory1: ") != null, p.Output);
        }
    }

    /// <summary>
    /// The first player in the turn order puts a snail on the other, who then clears it on its own
    /// turn.
    /// </summary>
    [Fact]
    public void aPlayerClearsTheBadBuffAnotherGaveItAndEveryoneSeesTheBuffsUpdated()
    {
        using (World world = new World())
        {
            Player[] ps = twoPlayerMatch(world);
            string[] ids = { playerId(world, "owner01"), playerId(world, "guest01") };
            int first = server(world, m => m.ls_turnOrder[0]) == ids[0] ? 0 : 1;
            Player a = ps[first], b = ps[1 - first];
            // b's seat number is 2 - first. When first is 0, b is guest01, the second seat, shown
            // as player2; when first is 1, b is owner01, shown as player1.
            string bId = ids[1 - first], bItem = "player" + (2 - first);
            myTurn(a);
            useProp(a, "snailCard", pawn(world, bId), "蜗牛卡");
            a.Send("wait 1");
            a.Send(scratchCard);
            myTurn(b);
            Assert.True(shows(b, l => l.Contains(bItem + "/buffs/grid/buff(Clone)/sprite_buff sprite snail")), b.Output);
            useProp(b, "changeBadCard", pawn(world, bId), "净化卡");
            // The step buff is gone on the server, and every player's UI loses the snail sprite
            // within 10 seconds.
            Assert.False(server(world, m => m.hasBuff(bId, "step", false)));
            foreach (Player p in ps)
                Assert.True(SpinWait.SpinUntil(() => !p.Ui().Any(l => l.Contains("sprite_buff sprite snail")), 10000), p.Output);
        }
    }

    [Fact]
    public void aPawnMeetsAnotherAndItsPlayerTakesAChoose()
    {
        using (World world = new World())
        {
            Player[] ps = twoPlayerMatch(world);
            string[] ids = { playerId(world, "owner01"), playerId(world, "guest01") };
            int first = server(world, m => m.ls_turnOrder[0]) == ids[0] ? 0 : 1;
            int[] turn = { first, 1 - first };
            MatchBoard board = server(world, m => m.board);
            foreach (int i in turn)
            {
                myTurn(ps[i]);
                // Both players use the conman card on themselves, so each one's next turn offers
                // the numbers.
                useProp(ps[i], "conmanCard", pawn(world, ids[i]), "老千卡");
                ps[i].Send("wait 1");
                ps[i].Send(scratchCard);
            }
            Thread.Sleep(3000);
            // At most one more turn each, stopping as soon as the server is in the Choosing phase.
            for (int k = 0; k < 2 && server(world, m => m.phase) != Match.Phase.Choosing; k++)
            {
                int i = turn[k];
                myTurn(ps[i]);
                MatchBoard.Tile from = at(world, ids[i]), other = at(world, ids[1 - i]);
                int steps = stepsTo(from, other);
                // When the other pawn is out of reach, the player walks toward the first crossing,
                // or otherwise toward the fork.
                if (steps == 0)
                    steps = stepsTo(from, board.ls_crossings[0]) > 0 ? stepsTo(from, board.ls_crossings[0]) : stepsTo(from, board.fork);
                ps[i].Send("click num" + steps);
                Thread.Sleep(4000);
                // a slow machine: the clients may not have reported the walk yet
                Assert.True(SpinWait.SpinUntil(() => server(world, m => m.phase) != Match.Phase.Moving, 25000), ps[i].Output);
            }
            string chooser = server(world, m => m.chooser);
            Assert.Equal(Match.Phase.Choosing, server(world, m => m.phase));
            // Finds the chooser's player by its id's index in ids.
            Player c = ps[Array.IndexOf(ids, chooser)];
            foreach (Player p in ps)
                see(p, "偶遇");
            c.Send("click 对方后退1步");
            // Both players must see the chosen option.
            foreach (Player p in ps)
                see(p, "选择了 对方后退1步");
        }
    }

    [Fact]
    public void aTurnThatTimesOutIsPlayedByTheServer()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            string me = playerId(world, "tester01");
            int num = myTurn(p);
            MatchBoard.Tile from = at(world, me);
            // The card is never scratched, so the countdown runs down to 1.
            see(p, "label_count: 1", 20);
            see(p, "sound: " + roleOf(world, "tester01") + "~" + num, 20);
            Thread.Sleep(4000);
            // The server plays the same number, and the pawn walks that many tiles from where it
            // stood.
            Assert.Equal(MatchBoard.walk(from, num, null), at(world, me));
        }
    }

    [Fact]
    public void onAutoPlayTheServerPlaysThePlayersTurns()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            order(p, 2);
            string me = playerId(world, "tester01");
            MatchBoard.Tile from = at(world, me);
            p.Send("click btn_trusteeship");
            Assert.True(shows(p, l => l.EndsWith("sprite_myselftrusteeShip sprite trusteeship")), p.Output);
            // On auto-play the pawn moves within 30 seconds, and no turn card is printed for the
            // player.
            Assert.True(SpinWait.SpinUntil(() => at(world, me) != from, 30000));
            Assert.Null(next(p, 1, "label_card: "));
            p.Send("click btn_trusteeship");
            // Auto-play turned off: the marker goes away and the next turn card comes to the
            // player again.
            Assert.True(SpinWait.SpinUntil(() => !p.Ui().Any(l => l.Contains("sprite_myselftrusteeShip")), 10000));
            myTurn(p);
        }
    }

    [Fact]
    public void anEmoteFloatsOverThePlayersPawn()
    {
        using (World world = new World())
        {
            Player p = singleMatch(world, "tester01");
            see(p, "roleName: tester01");
            p.Send("click btn_expression");
            p.Send("click expression2");
            // The emote must show within 3 seconds.
            Assert.True(shows(p, l => l.EndsWith("/exp_2(Clone) sprite exp_2"), 3), p.Output);
        }
    }

    [Fact]
    public void aPlayerLeavesTheMatchForTheHallAndTheOthersPlayOn()
    {
        using (World world = new World())
        {
            Player[] ps = twoPlayerMatch(world);
            string guest = playerId(world, "guest01");
            ps[1].Send("click btn_leave");
            ps[1].Send("click msgBox/btn_confirm");
            see(ps[1], "scene: hall", 60);
            lock (world.server.stateLock)
                Assert.Null(world.server.getSeat(world.server.dic_rooms.Values.Single(), guest));
            MatchBoard.Tile from = at(world, guest);
            // Up to four of the owner's turns, until the guest's pawn has moved, which proves the
            // server plays the departed player's turns.
            for (int i = 0; i < 4 && at(world, guest) == from; i++)
            {
                myTurn(ps[0]);
                ps[0].Send(scratchCard);
                Thread.Sleep(4000);
            }
            Assert.NotEqual(from, at(world, guest));
            playToTheScores(ps[0]);
            int money;
            lock (world.server.stateLock)
                money = world.server.getAccountByName("guest01").info.Money;
            // Once the match is scored, the guest's hall shows the coins the server holds for its
            // account.
            Assert.True(shows(ps[1], l => l.EndsWith("playerInfo/label_coin label \"" + money + "\"")), ps[1].Output);
        }
    }
}
