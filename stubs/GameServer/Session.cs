// Stand-in for the game's server: a session's own events (keep-alive, the app sent to the background and back)
using System;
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
}
