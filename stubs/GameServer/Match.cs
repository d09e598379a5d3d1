// Stand-in for the game's server: the match of a room, from the players' ready to the scores
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TcpLabCommon;

public partial class ServerRoom
{
    // the match played in the room, null between matches
    public Match match;
}

/// <summary>
/// The board of a map as the map scene builds it and the server walks it: one lane of tiles a seat
/// (P1 to P4, from its begin tile), the lanes joining into one road that forks in two branches,
/// joins again and ends on the end tile. A walk from a begin tile to the end is Step / 2 tiles.
/// </summary>
public class MatchBoard
{
    public class Tile
    {
        public int id;
        public float x;
        public float z;
        public string playerIndex;
        public bool isBegin;
        public bool isEnd;
        // a doubling sphere lies on the tile
        public bool isTimeSphere;
        public List<Tile> ls_next = new List<Tile>();
        public List<Tile> ls_previous = new List<Tile>();
    }

    public const int laneLength = 5;
    // the road tile the game's tutorial places its bomb on (src/GameTurorial.cs: way 11008): the join
    public const int tutorialBombWay = 11008;

    public List<Tile> ls_tiles = new List<Tile>();
    public Dictionary<string, Tile> dic_begins = new Dictionary<string, Tile>();
    public Tile end;
    public Tile fork;
    // tiles where no block is scattered: the joins, the fork and the end
    public List<Tile> ls_crossings = new List<Tile>();

    public static MatchBoard of(MapConfigModel map)
    {
        MatchBoard board = new MatchBoard();
        int lanes = map.MaxPersonNum;
        Tile join = null;
        List<Tile> ls_laneEnds = new List<Tile>();
        for (int lane = 0; lane < lanes; lane++)
        {
            Tile last = null;
            for (int i = 0; i < laneLength; i++)
            {
                Tile tile = board.add((lane - (lanes - 1) * 0.5f) * 2, -7 + i, last);
                if (i == 0)
                {
                    tile.isBegin = true;
                    tile.playerIndex = "P" + (lane + 1);
                    board.dic_begins[tile.playerIndex] = tile;
                }
                last = tile;
            }
            foreach (int index in new[] { 2, 4, 3 }.Take(map.TimeSphere))
            {
                board.ls_tiles[board.ls_tiles.Count - laneLength + index].isTimeSphere = true;
            }
            ls_laneEnds.Add(last);
        }
        // the lanes join, the road forks at (0, 0) and joins again at (0, 4)
        join = board.add(0, -2, null);
        join.id = tutorialBombWay;
        foreach (Tile laneEnd in ls_laneEnds)
        {
            link(laneEnd, join);
        }
        Tile fork = board.add(0, 0, board.add(0, -1, join));
        board.fork = fork;
        Tile rejoin = board.add(0, 4, null);
        foreach (int side in new[] { -1, 1 })
        {
            link(board.add(side, 3, board.add(side, 2, board.add(side, 1, fork))), rejoin);
        }
        board.ls_crossings.AddRange(new[] { join, fork, rejoin });
        // the rest of the road goes up, then right along the top
        Tile tail = rejoin;
        int left = map.Step / 2 - laneLength - 6;
        for (int i = 0; i < left; i++)
        {
            tail = i < 3 ? board.add(0, 5 + i, tail) : board.add(i - 2, 7, tail);
        }
        tail.isEnd = true;
        board.end = tail;
        board.ls_crossings.Add(tail);
        return board;
    }

    private Tile add(float x, float z, Tile previous)
    {
        Tile tile = new Tile();
        tile.id = ls_tiles.Count + 1;
        tile.x = x;
        tile.z = z;
        ls_tiles.Add(tile);
        if (previous != null)
        {
            link(previous, tile);
        }
        return tile;
    }

    private static void link(Tile from, Tile to)
    {
        from.ls_next.Add(to);
        to.ls_previous.Add(from);
    }

    public Tile getTile(int id)
    {
        return ls_tiles.FirstOrDefault(item => item.id == id);
    }

    // the next tile as WayContainer.getNextWay picks it: at a fork the last digit of moveId
    public static Tile next(Tile tile, bool forward, string moveId)
    {
        List<Tile> ls_ways = forward ? tile.ls_next : tile.ls_previous;
        if (ls_ways.Count == 0)
        {
            return null;
        }
        int index = 0;
        if (ls_ways.Count > 1 && !string.IsNullOrEmpty(moveId) && int.TryParse(moveId.Substring(moveId.Length - 1, 1), out index))
        {
            index %= ls_ways.Count;
        }
        return ls_ways[index];
    }

    // the fewest steps from the tile to the end
    public static int distanceToEnd(Tile tile)
    {
        int distance = 0;
        List<Tile> ls_front = new List<Tile> { tile };
        while (!ls_front.Any(item => item.isEnd))
        {
            ls_front = ls_front.SelectMany(item => item.ls_next).Distinct().ToList();
            distance++;
        }
        return distance;
    }

    // where a walk of steps ends as RoleMoveController walks it: on the end tile, on a begin tile,
    // or when the steps are done (negative steps walk back)
    public static Tile walk(Tile from, int steps, string moveId)
    {
        Tile tile = from;
        for (int left = Math.Abs(steps); left > 0; left--)
        {
            Tile nextTile = next(tile, steps > 0, moveId);
            if (nextTile == null)
            {
                break;
            }
            tile = nextTile;
            if (tile.isEnd || tile.isBegin)
            {
                break;
            }
        }
        return tile;
    }
}

/// <summary>
/// A buff of a player as the clients count it: it acts from its owner's next turn on and loses a
/// turn when a turn of its owner ends.
/// </summary>
public class MatchBuff
{
    public BuffConfigModel config;
    public int bornCircle;
    public int leftCircle;
    public bool isActive;
}

/// <summary>
/// One match: the pawns, blocks and buffs, the turn and what the server waits for.
/// </summary>
public class Match
{
    public enum Phase
    {
        Prepare,
        Ordering,
        Waiting,
        Turn,
        Moving,
        Choosing,
        Over
    }

    public ServerRoom room;
    public GameInfo gameInfo;
    public MapConfigModel map;
    public MatchBoard board;
    public Phase phase = Phase.Prepare;
    public int circle = 1;
    public float curTime = 1;

    public Dictionary<string, MatchBoard.Tile> dic_positions = new Dictionary<string, MatchBoard.Tile>();
    public Dictionary<string, List<MatchBuff>> dic_buffs = new Dictionary<string, List<MatchBuff>>();
    public HashSet<int> usedSpheres = new HashSet<int>();
    public HashSet<string> trusteeships = new HashSet<string>();

    // prepare and order
    public HashSet<string> readyPlayers = new HashSet<string>();
    public Dictionary<string, int> dic_orders = new Dictionary<string, int>();
    public HashSet<string> orderedPlayers = new HashSet<string>();
    public List<string> ls_turnOrder = new List<string>();

    // the turn
    public int turnIndex = -1;
    public int turnSeq;
    public string current;
    public string lastPlayer;
    public int steps;
    public string scratchId;
    public bool showNum;

    // the move the clients are walking
    public int moveSeq;
    public string moveId;
    public MSGType moveType;
    public Dictionary<string, int> dic_moveSteps = new Dictionary<string, int>();
    public HashSet<string> moveReports = new HashSet<string>();
    public string winner;

    // the choose offered after a meeting
    public string chooseId;
    public string chooser;
    public string metPlayer;

    public Match(ServerRoom room, MapConfigModel map)
    {
        this.room = room;
        this.gameInfo = room.gameInfo;
        this.map = map;
        this.board = MatchBoard.of(map);
    }

    public IEnumerable<string> playerIds
    {
        get { return gameInfo.PlayInfos.Select(item => item.PlayerID); }
    }

    public RolePlayerInfo getPlayer(string playerId)
    {
        return gameInfo.PlayInfos.FirstOrDefault(item => item.PlayerID == playerId);
    }

    public List<MatchBuff> buffsOf(string playerId)
    {
        List<MatchBuff> ls_buffs;
        if (!dic_buffs.TryGetValue(playerId, out ls_buffs))
        {
            ls_buffs = new List<MatchBuff>();
            dic_buffs[playerId] = ls_buffs;
        }
        return ls_buffs;
    }

    public bool hasBuff(string playerId, string category, bool activeOnly)
    {
        return buffsOf(playerId).Any(item => item.config.Category == category && (item.isActive || !activeOnly));
    }

    // one buff per Index, as BuffController keeps them
    public void addBuff(string playerId, BuffConfigModel config)
    {
        List<MatchBuff> ls_buffs = buffsOf(playerId);
        ls_buffs.RemoveAll(item => item.config.Index == config.Index);
        ls_buffs.Add(new MatchBuff { config = config, bornCircle = circle, leftCircle = config.KeepTime });
    }

    public bool isSameTeam(string playerId1, string playerId2)
    {
        return gameInfo.Dic_teamindex[playerId1] == gameInfo.Dic_teamindex[playerId2];
    }
}

public partial class GameServer
{
    private const int minNum = 1;
    private const int maxNum = 6;
    // seconds the server lets pass before it plays for an AI (or a player it plays for)
    private const double autoDelay = 1.2;
    // seconds after which a move counts as walked even if a client never reports it
    private const double moveWait = 20;
    // coins a step behind the winner costs, times the doubling spheres met
    private const int stepCoin = 10;

    public List<Match> ls_matches = new List<Match>();

    partial void initMatch()
    {
        on<MSGReady>(MSGType.MSGReady, onMSGReady);
        on<MSGOrder>(MSGType.MSGOrder, onMSGOrder);
        on<MSGCompleteScratch>(MSGType.MSGCompleteScratch, onMSGCompleteScratch);
        on<MSGReqUseNum>(MSGType.MSGReqUseNum, onMSGReqUseNum);
        on<MSGMoveComplete>(MSGType.MSGMoveComplete, onMSGMoveComplete);
        on<MSGReqVictory>(MSGType.MSGReqVictory, onMSGReqVictory);
        on<MSGReqUseProp>(MSGType.MSGReqUseProp, onMSGReqUseProp);
        on<MSGReqUseChoose>(MSGType.MSGReqUseChoose, onMSGReqUseChoose);
        on<MSGReqTrusteeship>(MSGType.MSGReqTrusteeship, onMSGReqTrusteeship);
        on<MSGReqUseExpression>(MSGType.MSGReqUseExpression, onMSGReqUseExpression);
        on<MSGReqLeaveGame>(MSGType.MSGReqLeaveGame, onMSGReqLeaveGame);
        on<MSGPlayerTimeOut>(MSGType.MSGPlayerTimeOut, onMSGPlayerTimeOut);
        sessionClosed += session =>
        {
            Match match = ls_matches.FirstOrDefault(item => item.getPlayer(session.playerId) != null);
            if (match != null)
            {
                playerGone(match, session.playerId);
            }
        };
    }

    #region helpers
    // the match the session's player plays in
    private Match matchOf(Session session)
    {
        Match match = session.room == null ? null : session.room.match;
        return match != null && match.getPlayer(session.playerId) != null ? match : null;
    }

    // the clients still in the match
    private List<Session> matchSessions(Match match)
    {
        return roomSessions(match.room).Where(item => match.getPlayer(item.playerId) != null).ToList();
    }

    private void sendToMatch(Match match, object msg, MSGType msgType)
    {
        sendTo(matchSessions(match), msg, msgType);
    }

    // the server plays for AI players, players on auto-play and players who left
    private bool isAuto(Match match, string playerId)
    {
        return match.getPlayer(playerId).IsAI || match.trusteeships.Contains(playerId) || !matchSessions(match).Any(item => item.playerId == playerId);
    }

    // runs the action under the state lock after the delay, if the match goes on
    private void later(Match match, double seconds, Action action)
    {
        Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(task =>
        {
            lock (stateLock)
            {
                if (match.room.match != match || match.phase == Match.Phase.Over)
                {
                    return;
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    log.WriteLine("GameServer: match failed: " + e);
                }
            }
        });
    }

    private BuffConfigModel getBuffConfig(string buffId)
    {
        return config<BuffConfigs>(Flag.buffConfigPath).MBuffConfigModels.FirstOrDefault(item => item.Id == buffId);
    }

    private WayBlockConfigModel getWayBlockConfig(string blockId)
    {
        return config<WayBlockConfigs>(Flag.wayBlockConfigPath).WayBlockConfigModels.FirstOrDefault(item => item.Id == blockId);
    }

    private List<BuffInfo> buffInfos(Match match, string playerId)
    {
        return match.buffsOf(playerId).Select(item => new BuffInfo { BuffId = item.config.Id, BornCircle = item.bornCircle, LeftCircle = item.leftCircle }).ToList();
    }
    #endregion

    #region prepare and order
    // the blocks of the map lie on the road beyond the fork (wayblock.xml AddType "map")
    partial void onBeginGame(ServerRoom room)
    {
        Match match = new Match(room, getMapConfig(room.gameInfo.MapID));
        room.match = match;
        ls_matches.Add(match);
        foreach (RolePlayerInfo player in room.gameInfo.PlayInfos)
        {
            match.dic_positions[player.PlayerID] = match.board.dic_begins[room.gameInfo.Dic_path[player.PlayerID]];
        }
        WayBlockConfigModel[] mapBlocks = config<WayBlockConfigs>(Flag.wayBlockConfigPath).WayBlockConfigModels.Where(item => item.AddType == "map").ToArray();
        List<MatchBoard.Tile> ls_free = match.board.ls_tiles.Where(item => item.id > match.board.fork.id && !match.board.ls_crossings.Contains(item))
            .OrderBy(item => random.Next()).ToList();
        int blocks = Math.Min(ls_free.Count, random.Next(match.map.MinWayBlock, match.map.MaxWayBlock + 1));
        for (int i = 0; i < blocks && mapBlocks.Length > 0; i++)
        {
            room.gameInfo.Dic_blocks[ls_free[i].id] = new KeyValuePair<string, string>(mapBlocks[random.Next(mapBlocks.Length)].Id, string.Empty);
        }
        match.curTime = 1 + room.room.TimeSphereNum;
        if (room.gameInfo.IsTutorial)
        {
            beginTutorial(match);
        }
    }

    private void onMSGReady(Session session, MSGReady msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Prepare)
        {
            return;
        }
        match.readyPlayers.Add(session.playerId);
        if (matchSessions(match).All(item => match.readyPlayers.Contains(item.playerId)))
        {
            startOrdering(match);
        }
    }

    // every player draws its place in the turn order; the clients show it on the order cards
    private void startOrdering(Match match)
    {
        match.phase = Match.Phase.Ordering;
        List<int> ls_numbers = Enumerable.Range(1, match.gameInfo.PlayInfos.Length).OrderBy(item => random.Next()).ToList();
        int i = 0;
        foreach (string playerId in match.playerIds)
        {
            match.dic_orders[playerId] = ls_numbers[i++];
        }
        orderTutorial(match);
        if (match.curTime != 1)
        {
            MSGUpdateTimeSphere times = new MSGUpdateTimeSphere();
            times.curTime = match.curTime;
            sendToMatch(match, times, MSGType.MSGUpdateTimeSphere);
        }
        foreach (Session session in matchSessions(match))
        {
            MSGResOrder res = new MSGResOrder();
            res.order = match.dic_orders[session.playerId];
            session.send(res, MSGType.MSGResOrder);
        }
        checkOrdered(match);
    }

    private void onMSGOrder(Session session, MSGOrder msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Ordering)
        {
            return;
        }
        match.orderedPlayers.Add(session.playerId);
        checkOrdered(match);
    }

    private void checkOrdered(Match match)
    {
        if (matchSessions(match).Any(item => !match.orderedPlayers.Contains(item.playerId)))
        {
            return;
        }
        gameStart(match);
    }

    private void gameStart(Match match)
    {
        match.phase = Match.Phase.Waiting;
        MSGGameStart res = new MSGGameStart();
        foreach (KeyValuePair<string, int> order in match.dic_orders.OrderBy(item => item.Value))
        {
            match.ls_turnOrder.Add(order.Key);
            res.dic_order[order.Key] = order.Value;
        }
        sendToMatch(match, res, MSGType.MSGGameStart);
        later(match, 1, () => startTurn(match));
    }
    #endregion

    #region turns
    // the next player's turn: its buffs act, then it scratches the number it draws
    private void startTurn(Match match)
    {
        match.turnIndex++;
        if (match.turnIndex >= match.ls_turnOrder.Count)
        {
            match.turnIndex = 0;
            match.circle++;
        }
        string playerId = match.ls_turnOrder[match.turnIndex];
        match.turnSeq++;
        match.current = playerId;
        match.showNum = false;
        // as the clients do: the last player's buffs lose a turn, this player's buffs act
        if (match.lastPlayer != null && match.lastPlayer != playerId)
        {
            List<MatchBuff> ls_lastBuffs = match.buffsOf(match.lastPlayer);
            foreach (MatchBuff buff in ls_lastBuffs.Where(item => item.isActive))
            {
                buff.leftCircle--;
            }
            ls_lastBuffs.RemoveAll(item => item.isActive && item.leftCircle == 0);
        }
        match.lastPlayer = playerId;
        List<MatchBuff> ls_buffs = match.buffsOf(playerId);
        foreach (MatchBuff buff in ls_buffs)
        {
            buff.isActive = true;
        }
        MSGScratch msg = new MSGScratch();
        msg.playerId = playerId;
        msg.circle = match.circle;
        msg.scratchType = MSGType.MSGScratch;
        MatchBuff stop = ls_buffs.FirstOrDefault(item => item.config.Category == "stop");
        if (stop != null)
        {
            match.phase = Match.Phase.Waiting;
            msg.buffId = stop.config.Id;
            sendToMatch(match, msg, MSGType.MSGScratch);
            int seq = match.turnSeq;
            later(match, 2, () =>
            {
                if (match.turnSeq == seq)
                {
                    startTurn(match);
                }
            });
            return;
        }
        int steps = random.Next(minNum, maxNum + 1);
        steps = tutorialNumber(match, playerId, steps);
        int add = ls_buffs.Where(item => item.config.Category == "step").Sum(item => item.config.Strength);
        steps = Math.Max(1, steps + add);
        if (ls_buffs.Any(item => item.config.Category == "turnround"))
        {
            steps = -steps;
        }
        match.steps = steps;
        match.scratchId = playerId + "_" + match.turnSeq;
        match.phase = Match.Phase.Turn;
        bool auto = isAuto(match, playerId);
        msg.num = steps;
        msg.scratchId = match.scratchId;
        msg.buffId = auto && !match.getPlayer(playerId).IsAI ? "trusteeship" : null;
        sendToMatch(match, msg, MSGType.MSGScratch);
        if (!auto && ls_buffs.Any(item => item.config.Category == "choosenum"))
        {
            match.showNum = true;
            MSGShowNum showNum = new MSGShowNum();
            showNum.playerId = playerId;
            sendToMatch(match, showNum, MSGType.MSGShowNum);
        }
        if (auto)
        {
            playLater(match);
        }
    }

    // the server plays the current turn (or choose) for an AI or an absent player
    private void playLater(Match match)
    {
        int seq = match.turnSeq;
        later(match, autoDelay, () =>
        {
            if (match.turnSeq != seq)
            {
                return;
            }
            if (match.phase == Match.Phase.Turn)
            {
                moveScratched(match);
            }
            else if (match.phase == Match.Phase.Choosing)
            {
                useChoose(match, chooses()[random.Next(chooses().Length)].Id);
            }
        });
    }

    private void moveScratched(Match match)
    {
        Dictionary<string, int> dic_steps = new Dictionary<string, int>();
        dic_steps[match.current] = match.steps;
        move(match, dic_steps, MSGType.MSGScratch);
    }

    private void onMSGCompleteScratch(Session session, MSGCompleteScratch msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Turn || match.current != session.playerId || msg.scratchId != match.scratchId)
        {
            return;
        }
        moveScratched(match);
    }

    // a number picked on the number panel (the conman buff) is the turn's steps
    private void onMSGReqUseNum(Session session, MSGReqUseNum msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Turn || match.current != session.playerId || !match.showNum
            || msg.num < minNum || msg.num > maxNum)
        {
            return;
        }
        Dictionary<string, int> dic_steps = new Dictionary<string, int>();
        dic_steps[match.current] = msg.num;
        move(match, dic_steps, MSGType.MSGReqUseNum);
    }

    // every pawn of dic_steps walks; the last digit of moveId picks the branch at a fork
    private void move(Match match, Dictionary<string, int> dic_steps, MSGType moveType)
    {
        match.phase = Match.Phase.Moving;
        match.moveSeq++;
        match.moveId = match.moveSeq.ToString() + random.Next(10);
        match.moveType = moveType;
        match.dic_moveSteps = dic_steps;
        match.moveReports.Clear();
        foreach (KeyValuePair<string, int> item in dic_steps)
        {
            MatchBoard.Tile tile = MatchBoard.walk(match.dic_positions[item.Key], item.Value, match.moveId);
            match.dic_positions[item.Key] = tile;
            if (tile.isEnd && match.winner == null)
            {
                match.winner = item.Key;
            }
        }
        MSGMove msg = new MSGMove();
        msg.dic_steps = dic_steps;
        msg.moveType = moveType;
        msg.moveId = match.moveId;
        sendToMatch(match, msg, MSGType.MSGMove);
        string moveId = match.moveId;
        later(match, moveWait, () =>
        {
            if (match.phase == Match.Phase.Moving && match.moveId == moveId)
            {
                moveDone(match);
            }
        });
    }

    // every client reports the move walked, once
    private void onMSGMoveComplete(Session session, MSGMoveComplete msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Moving || msg.msgId != match.moveId)
        {
            return;
        }
        match.moveReports.Add(session.playerId);
        checkMoveDone(match);
    }

    private void checkMoveDone(Match match)
    {
        if (match.phase == Match.Phase.Moving && match.winner == null && matchSessions(match).All(item => match.moveReports.Contains(item.playerId)))
        {
            moveDone(match);
        }
    }

    // where the walked pawns stand: a doubling sphere, a block, another pawn; then the next turn
    private void moveDone(Match match)
    {
        if (match.winner != null)
        {
            finish(match, match.winner);
            return;
        }
        foreach (string playerId in match.dic_moveSteps.Keys)
        {
            MatchBoard.Tile tile = match.dic_positions[playerId];
            if (tile.isTimeSphere && match.usedSpheres.Add(tile.id))
            {
                match.curTime *= 2;
                MSGUpdateTimeSphere times = new MSGUpdateTimeSphere();
                times.curTime = match.curTime;
                sendToMatch(match, times, MSGType.MSGUpdateTimeSphere);
            }
            KeyValuePair<string, string> block;
            if (match.gameInfo.Dic_blocks.TryGetValue(tile.id, out block))
            {
                meetBlock(match, playerId, tile, block);
                return;
            }
        }
        if (match.moveType == MSGType.MSGScratch || match.moveType == MSGType.MSGReqUseNum)
        {
            MatchBoard.Tile tile = match.dic_positions[match.current];
            string met = match.playerIds.FirstOrDefault(item => item != match.current && match.dic_positions[item] == tile);
            if (met != null)
            {
                meetPlayer(match, met);
                return;
            }
        }
        match.phase = Match.Phase.Waiting;
        later(match, 0.5, () => startTurn(match));
    }

    // the block goes, its buff goes to the player, who walks on (or back) its strength
    private void meetBlock(Match match, string playerId, MatchBoard.Tile tile, KeyValuePair<string, string> block)
    {
        match.gameInfo.Dic_blocks.Remove(tile.id);
        WayBlockConfigModel blockConfig = getWayBlockConfig(block.Key);
        MSGMeetBlock msg = new MSGMeetBlock();
        msg.blockId = block.Key;
        msg.playerId = playerId;
        msg.cicle = match.circle;
        msg.wayNum = tile.id;
        msg.ownerId = block.Value;
        sendToMatch(match, msg, MSGType.MSGMeetBlock);
        if (!string.IsNullOrEmpty(blockConfig.BuffId))
        {
            match.addBuff(playerId, getBuffConfig(blockConfig.BuffId));
        }
        if (blockConfig.Strength != 0)
        {
            Dictionary<string, int> dic_steps = new Dictionary<string, int>();
            dic_steps[playerId] = blockConfig.Strength;
            move(match, dic_steps, MSGType.MSGMeetBlock);
            return;
        }
        match.phase = Match.Phase.Waiting;
        later(match, 0.5, () => startTurn(match));
    }

    // the current player met another pawn: it chooses what happens to itself or to the other
    private void meetPlayer(Match match, string met)
    {
        MSGMeetPlayer meet = new MSGMeetPlayer();
        meet.beMeetedPlayerId = met;
        meet.triggerPlayerId = match.current;
        sendToMatch(match, meet, MSGType.MSGMeetPlayer);
        match.phase = Match.Phase.Choosing;
        match.chooser = match.current;
        match.metPlayer = met;
        match.chooseId = "choose" + match.turnSeq;
        MSGUseChoose msg = new MSGUseChoose();
        msg.playerId = match.current;
        msg.ls_chooses = chooses().Select(item => item.Id).ToList();
        msg.ls_chooses = tutorialChooses(match, msg.ls_chooses);
        msg.title = "偶遇 " + match.getPlayer(met).Name;
        msg.chooseId = match.chooseId;
        msg.chooseType = "meet";
        sendToMatch(match, msg, MSGType.MSGUseChoose);
        if (isAuto(match, match.current))
        {
            playLater(match);
        }
    }

    private ChooseConfigModel[] chooses()
    {
        return config<ChooseConfigs>(Flag.choosesConfigPath).ChooseConfigModels;
    }

    private void onMSGReqUseChoose(Session session, MSGReqUseChoose msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Choosing || match.chooser != session.playerId || msg.msgId != match.chooseId)
        {
            return;
        }
        useChoose(match, msg.chooseId);
    }

    // the number in a choose's Id is the tiles walked, back when the Id says so (chooses.xml)
    private void useChoose(Match match, string chooseId)
    {
        ChooseConfigModel choose = chooses().FirstOrDefault(item => item.Id == chooseId);
        if (choose == null)
        {
            return;
        }
        string target = choose.Target == 0 ? match.chooser : match.metPlayer;
        MSGResUseChoose res = new MSGResUseChoose();
        res.playerId = match.chooser;
        res.targetPlayerId = target;
        res.chooseId = choose.Id;
        sendToMatch(match, res, MSGType.MSGResUseChoose);
        int tiles = int.Parse(new string(choose.Id.Where(char.IsDigit).ToArray()));
        Dictionary<string, int> dic_steps = new Dictionary<string, int>();
        dic_steps[target] = choose.Id.Contains("back") ? -tiles : tiles;
        match.chooseId = null;
        move(match, dic_steps, MSGType.MSGReqUseChoose);
    }

    private void onMSGReqVictory(Session session, MSGReqVictory msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Moving || match.winner != msg.playerId)
        {
            return;
        }
        finish(match, match.winner);
    }

    // the winner's team wins; the losers pay for the steps they are behind (in the escape mode
    // only the last one), times the doubling spheres met, and the winners share it (Utils.getFormatDesByMode)
    private void finish(Match match, string winner)
    {
        MSGResVictory res = new MSGResVictory();
        res.msgFlag = MSGFlag.SUCCESS;
        List<string> ls_winners = match.playerIds.Where(item => match.isSameTeam(item, winner)).ToList();
        Dictionary<string, int> dic_penalties = match.playerIds.Where(item => !ls_winners.Contains(item))
            .ToDictionary(item => item, item => (int)(MatchBoard.distanceToEnd(match.dic_positions[item]) * stepCoin * match.curTime));
        if (match.gameInfo.GameMode == Room.GameMode.escape && dic_penalties.Count > 0)
        {
            int last = dic_penalties.Values.Max();
            dic_penalties = dic_penalties.ToDictionary(item => item.Key, item => item.Value == last ? last : 0);
        }
        int share = dic_penalties.Values.Sum() / ls_winners.Count;
        foreach (RolePlayerInfo player in match.gameInfo.PlayInfos)
        {
            Score score = new Score();
            score.PlayerId = player.PlayerID;
            score.Victory = ls_winners.Contains(player.PlayerID);
            score.WinCoin = score.Victory ? share : -dic_penalties[player.PlayerID];
            res.dic_playerScore[player.PlayerID] = score;
            RolePlayerInfo seat = getSeat(match.room, player.PlayerID);
            Account account = player.IsAI ? null : getAccountById(player.PlayerID);
            foreach (RolePlayerInfo role in new[] { seat, account == null ? null : account.info.Dic_allRolesInfo[player.RoleID] })
            {
                if (role != null)
                {
                    role.VictoryNum += score.Victory ? 1 : 0;
                    role.FailNum += score.Victory ? 0 : 1;
                }
            }
            if (account != null)
            {
                account.info.Money = GameConfig.getCoin(account.info.Money, score.WinCoin);
                account.info.VictoryNum += score.Victory ? 1 : 0;
                account.info.FailNum += score.Victory ? 0 : 1;
                // one who left hears no scores: its coins come as a money push
                if (!matchSessions(match).Any(item => item.playerId == player.PlayerID))
                {
                    sendMoney(account);
                }
            }
        }
        sendToMatch(match, res, MSGType.MSGResVictory);
        endMatch(match);
    }

    // the room reopens for the next match
    private void endMatch(Match match)
    {
        match.phase = Match.Phase.Over;
        ls_matches.Remove(match);
        match.room.match = null;
        match.room.gameInfo = null;
        match.room.room.MRoomState = Room.RoomState.Waiting;
    }
    #endregion

    #region props
    private PropCardConfigModel getPropCardConfig(string propId)
    {
        return config<PropCardConfigs>(Flag.propcardConfigPath).PropCardConfigModels.FirstOrDefault(item => item.Id == propId);
    }

    // a prop card of the current player on itself, another player or a road tile, during its
    // scratch; the turn goes on with the scratch card
    private void onMSGReqUseProp(Session session, MSGReqUseProp msg)
    {
        Match match = matchOf(session);
        if (match == null || match.phase != Match.Phase.Turn || match.current != session.playerId)
        {
            return;
        }
        string playerId = session.playerId;
        PropCardConfigModel card = getPropCardConfig(msg.propId);
        Dictionary<string, int> dic_props = session.account.info.Dic_allProps;
        MSGResUseProp res = new MSGResUseProp();
        res.usePlayerId = playerId;
        res.targetPlayerId = msg.targetPlayerId;
        res.propId = msg.propId;
        res.msgFlag = checkProp(match, playerId, card, msg.targetPlayerId);
        if (res.msgFlag == MSGFlag.SUCCESS && !dic_props.ContainsKey(msg.propId))
        {
            res.msgFlag = MSGFlag.FAIL;
        }
        if (res.msgFlag != MSGFlag.SUCCESS)
        {
            session.send(res, MSGType.MSGResUseProp);
            reScratch(match);
            return;
        }
        dic_props[msg.propId]--;
        if (dic_props[msg.propId] == 0)
        {
            dic_props.Remove(msg.propId);
        }
        res.removeProp = true;
        MSGAddBlock addBlock = null;
        MSGUpdateBuff updateBuff = null;
        switch (card.MTargetType)
        {
            case "myself":
                if (card.DetailCategroy == "changeBad")
                {
                    match.buffsOf(playerId).RemoveAll(item => item.config.MProperty == "bad");
                    foreach (MatchBuff buff in match.buffsOf(playerId))
                    {
                        buff.isActive = false;
                    }
                    updateBuff = new MSGUpdateBuff();
                    updateBuff.dic_buffs[playerId] = buffInfos(match, playerId);
                }
                else if (!string.IsNullOrEmpty(card.BuffId))
                {
                    match.addBuff(playerId, getBuffConfig(card.BuffId));
                }
                break;
            case "other":
                MatchBuff defend = match.buffsOf(msg.targetPlayerId).FirstOrDefault(item => item.config.Category == "defend");
                if (card.MPropCardProperty == "bad" && defend != null)
                {
                    match.buffsOf(msg.targetPlayerId).Remove(defend);
                    res.msgFlag = MSGFlag.BEDEFEND;
                    res.isDefend = true;
                    res.extBuffId = defend.config.Id;
                    res.extBuffState = Flag.remove;
                }
                else if (!string.IsNullOrEmpty(card.BuffId))
                {
                    match.addBuff(msg.targetPlayerId, getBuffConfig(card.BuffId));
                }
                break;
            case "road":
                WayBlockConfigModel blockConfig = config<WayBlockConfigs>(Flag.wayBlockConfigPath).WayBlockConfigModels.First(item => item.AddType == card.Id);
                int wayId = int.Parse(msg.targetPlayerId);
                match.gameInfo.Dic_blocks[wayId] = new KeyValuePair<string, string>(blockConfig.Id, playerId);
                addBlock = new MSGAddBlock();
                addBlock.wayId = wayId;
                addBlock.blockId = blockConfig.Id;
                addBlock.ownerId = playerId;
                break;
        }
        sendToMatch(match, res, MSGType.MSGResUseProp);
        if (addBlock != null)
        {
            sendToMatch(match, addBlock, MSGType.MSGAddBlock);
        }
        if (updateBuff != null)
        {
            sendToMatch(match, updateBuff, MSGType.MSGUpdateBuff);
        }
        reScratch(match);
    }

    // what the server refuses: no such card, a silenced player, a target the card is not for
    private string checkProp(Match match, string playerId, PropCardConfigModel card, string target)
    {
        if (card == null || card.Categroy != "游戏")
        {
            return MSGFlag.FAIL;
        }
        if (match.hasBuff(playerId, "slient", false))
        {
            return MSGFlag.HASSlient;
        }
        switch (card.MTargetType)
        {
            case "myself":
                if (!string.IsNullOrEmpty(target) && target != playerId)
                {
                    return MSGFlag.FAIL;
                }
                if (card.DetailCategroy == "changeBad" && !match.buffsOf(playerId).Any(item => item.config.MProperty == "bad"))
                {
                    return MSGFlag.NOTHASBADBUFF;
                }
                return MSGFlag.SUCCESS;
            case "other":
                if (target == playerId || match.getPlayer(target) == null)
                {
                    return MSGFlag.PLAYERNOTEXIST;
                }
                if (card.MPropCardProperty == "good" != match.isSameTeam(playerId, target))
                {
                    return MSGFlag.FAIL;
                }
                return MSGFlag.SUCCESS;
            case "road":
                int wayId;
                MatchBoard.Tile tile = int.TryParse(target, out wayId) ? match.board.getTile(wayId) : null;
                if (tile == null)
                {
                    return MSGFlag.FAIL;
                }
                if (match.gameInfo.Dic_blocks.ContainsKey(wayId) || match.dic_positions.Values.Contains(tile))
                {
                    return MSGFlag.WAYHASBLOCK;
                }
                return MSGFlag.SUCCESS;
        }
        return MSGFlag.FAIL;
    }

    // the scratch card comes back to the current player
    private void reScratch(Match match)
    {
        MSGReScratch msg = new MSGReScratch();
        msg.playerId = match.current;
        sendToMatch(match, msg, MSGType.MSGReScratch);
    }
    #endregion

    #region timeouts, auto-play, emotes, leaving
    // every client reports the late player once its clock runs out; the server acts for it once
    private void onMSGPlayerTimeOut(Session session, MSGPlayerTimeOut msg)
    {
        Match match = matchOf(session);
        TimeOutInfo info = msg.timeOutInfo;
        if (match == null || info == null)
        {
            return;
        }
        switch (info.mType)
        {
            case MSGType.MSGReqPrepare:
                if (match.phase == Match.Phase.Prepare)
                {
                    startOrdering(match);
                }
                break;
            case MSGType.MSGOrder:
                if (match.phase == Match.Phase.Ordering)
                {
                    gameStart(match);
                }
                break;
            case MSGType.MSGScratch:
            case MSGType.MSGShowNum:
                if (match.phase == Match.Phase.Turn && info.playerId == match.current)
                {
                    moveScratched(match);
                }
                break;
            case MSGType.MSGUseChoose:
                if (match.phase == Match.Phase.Choosing && info.timeoutId == match.chooseId)
                {
                    useChoose(match, chooses()[random.Next(chooses().Length)].Id);
                }
                break;
        }
    }

    // auto-play turns on and off; the server plays the player's turns while it is on
    private void onMSGReqTrusteeship(Session session, MSGReqTrusteeship msg)
    {
        Match match = matchOf(session);
        MSGResTrusteeship res = new MSGResTrusteeship();
        res.playerId = session.playerId;
        if (match == null)
        {
            res.msgFlag = MSGFlag.GAMENOTEXIST;
            session.send(res, MSGType.MSGResTrusteeship);
            return;
        }
        res.msgFlag = MSGFlag.SUCCESS;
        res.Trusteeship = !match.trusteeships.Contains(session.playerId);
        if (res.Trusteeship)
        {
            match.trusteeships.Add(session.playerId);
        }
        else
        {
            match.trusteeships.Remove(session.playerId);
        }
        sendToMatch(match, res, MSGType.MSGResTrusteeship);
        if (res.Trusteeship && match.current == session.playerId && (match.phase == Match.Phase.Turn || match.phase == Match.Phase.Choosing))
        {
            playLater(match);
        }
    }

    private void onMSGReqUseExpression(Session session, MSGReqUseExpression msg)
    {
        Match match = matchOf(session);
        if (match == null)
        {
            return;
        }
        MSGResUseExpression res = new MSGResUseExpression();
        res.playerId = session.playerId;
        res.expressionId = msg.expressionId;
        sendToMatch(match, res, MSGType.MSGResUseExpression);
    }

    // the player leaves its seat; the others see it go and the server plays its pawn
    private void onMSGReqLeaveGame(Session session, MSGReqLeaveGame msg)
    {
        Match match = matchOf(session);
        if (match == null)
        {
            return;
        }
        leaveRoom(session);
        playerGone(match, session.playerId);
    }

    private void playerGone(Match match, string playerId)
    {
        if (match.phase == Match.Phase.Over)
        {
            return;
        }
        if (matchSessions(match).Count == 0)
        {
            endMatch(match);
            return;
        }
        switch (match.phase)
        {
            case Match.Phase.Prepare:
                if (matchSessions(match).All(item => match.readyPlayers.Contains(item.playerId)))
                {
                    startOrdering(match);
                }
                break;
            case Match.Phase.Ordering:
                checkOrdered(match);
                break;
            case Match.Phase.Moving:
                checkMoveDone(match);
                break;
            case Match.Phase.Turn:
            case Match.Phase.Choosing:
                if ((match.phase == Match.Phase.Turn ? match.current : match.chooser) == playerId)
                {
                    playLater(match);
                }
                break;
        }
    }
    #endregion
}
