// Stand-in for the game's server: a session's own events (keep-alive, the app sent to the background and back) and the tutorial match
using System;
using System.Collections.Generic;
using System.Linq;
using TcpLabCommon;

public partial class Session
{
    // when the client last said it is still there (MSGVerifyConnect)
    public DateTime verifiedAt;
    // the server plays for the player since its app left the screen (not by its own auto-play)
    public bool screenOut;
}

public partial class GameServer
{
    partial void initSession()
    {
        on<MSGVerifyConnect>(MSGType.MSGVerifyConnect, (session, msg) => session.verifiedAt = DateTime.Now);
        on<MSGPlayerScreenOut>(MSGType.MSGPlayerScreenOut, (session, msg) => setScreenOut(session, true));
        on<MSGPlayerScreenIn>(MSGType.MSGPlayerScreenIn, (session, msg) => setScreenOut(session, false));
    }

    // a player whose app leaves the screen in a match is played for by the server, as on auto-play,
    // and everyone sees it, until the app is back
    private void setScreenOut(Session session, bool isOut)
    {
        Match match = matchOf(session);
        if (match == null || session.screenOut == isOut || isOut && !match.trusteeships.Add(session.playerId))
        {
            return;
        }
        session.screenOut = isOut;
        if (!isOut)
        {
            match.trusteeships.Remove(session.playerId);
        }
        MSGResTrusteeship msg = new MSGResTrusteeship();
        msg.msgFlag = MSGFlag.SUCCESS;
        msg.playerId = session.playerId;
        msg.Trusteeship = isOut;
        sendToMatch(match, msg, MSGType.MSGResTrusteeship);
        if (isOut && match.current == session.playerId && (match.phase == Match.Phase.Turn || match.phase == Match.Phase.Choosing))
        {
            playLater(match);
        }
    }

    #region the tutorial match
    // the numbers the tutorial match deals each seat, turn by turn, for the steps of
    // src/GameTurorial.cs: the player (P1, first in the order) places the bomb on the join in
    // turn 2, slows P2 (the nearest) in turn 3 and lands on the car, takes the conman card in
    // turn 7, picks 4 in turn 8 to meet P3, and meets the tiger in turn 9; no one else lands on
    // a taken tile, the bomb or the tiger meanwhile. Then the match goes on as any other.
    private static readonly Dictionary<string, int[]> dic_tutorialNumbers = new Dictionary<string, int[]>
    {
        { "P1", new[] { 2, 1, 1, 1, 1, 1, 1, 1, 1 } },
        { "P2", new[] { 1, 1, 1, 1, 4, 2, 1, 1 } },
        { "P3", new[] { 1, 1, 2, 3, 5, 2, 2, 1 } },
        { "P4", new[] { 1, 1, 2, 2, 3, 4, 2, 3 } },
    };
    // the player's steps from its begin tile to the car and to the tiger
    private const int tutorialCar = 4;
    private const int tutorialTiger = 17;
    private const int tutorialGiftDays = 3;

    // the numbers still to deal in a tutorial match, by player
    private Dictionary<Match, Dictionary<string, Queue<int>>> dic_tutorials = new Dictionary<Match, Dictionary<string, Queue<int>>>();

    // a tutorial match (on the hall tutorial's map, the second, with four seats): the car and the
    // tiger in place of the map's blocks, the numbers of the script, and the players' gift of a
    // trial outfit for the wardrobe step that follows
    private void beginTutorial(Match match)
    {
        Dictionary<string, Queue<int>> dic_numbers = new Dictionary<string, Queue<int>>();
        foreach (KeyValuePair<string, string> path in match.gameInfo.Dic_path)
        {
            dic_numbers[path.Key] = new Queue<int>(dic_tutorialNumbers[path.Value]);
        }
        dic_tutorials[match] = dic_numbers;
        MatchBoard.Tile begin = match.board.dic_begins["P1"];
        match.gameInfo.Dic_blocks.Clear();
        match.gameInfo.Dic_blocks[MatchBoard.walk(begin, tutorialCar, null).id] = new KeyValuePair<string, string>("bcar", string.Empty);
        match.gameInfo.Dic_blocks[MatchBoard.walk(begin, tutorialTiger, null).id] = new KeyValuePair<string, string>("btiger", string.Empty);
        foreach (RolePlayerInfo player in match.gameInfo.PlayInfos.Where(item => !item.IsAI))
        {
            giveTrialOutfit(getAccountById(player.PlayerID), player.RoleID);
        }
    }

    private bool isTutorial(Match match)
    {
        return dic_tutorials.ContainsKey(match);
    }

    // the seats play in their order, the player first
    private void orderTutorial(Match match)
    {
        if (!isTutorial(match))
        {
            return;
        }
        foreach (KeyValuePair<string, string> path in match.gameInfo.Dic_path)
        {
            match.dic_orders[path.Key] = int.Parse(path.Value.Substring(1));
        }
    }

    private int tutorialNumber(Match match, string playerId, int steps)
    {
        Dictionary<string, Queue<int>> dic_numbers;
        if (!dic_tutorials.TryGetValue(match, out dic_numbers) || dic_numbers[playerId].Count == 0)
        {
            return steps;
        }
        steps = dic_numbers[playerId].Dequeue();
        if (dic_numbers.Values.All(item => item.Count == 0))
        {
            dic_tutorials.Remove(match);
        }
        return steps;
    }

    // the tutorial offers what a met player can be made to suffer; the player picks one
    private List<string> tutorialChooses(Match match, List<string> ls_chooses)
    {
        if (!isTutorial(match))
        {
            return ls_chooses;
        }
        return chooses().Where(item => item.Target == 1 && item.MProperty == "bad").Select(item => item.Id).ToList();
    }

    // one dress of each category of the role's dresses, rented for a few days
    private void giveTrialOutfit(Account account, string roleId)
    {
        foreach (IGrouping<string, MerchaniseConfigModel> category in config<DressConfigs>(Flag.configPath + roleId + "_" + Flag.dressXMLName).DressConfigModels.GroupBy(item => item.Categroy))
        {
            addContent(account, roleId, category.ElementAt(random.Next(category.Count())), tutorialGiftDays);
        }
    }
    #endregion
}
