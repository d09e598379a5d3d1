using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using TcpLabCommon;

/// <summary>
/// Queues the friend requests sent to this player: those pushed by the server and those kept for
/// it while it was offline. Its handlers stay registered across scenes, so requests that arrive
/// outside the hall wait here until the friend panel asks for them.
/// </summary>
public class AddFriendController
{
    private static AddFriendController instance;

    private NetManager netManager;
    private Queue<MSGReqAddFriend> queue_reqFriends = new Queue<MSGReqAddFriend>();

    public event EventHandler addFriendEvent;

    /// <summary>
    /// A new NetManager means a new session, so a new queue is made and registered with it.
    /// </summary>
    public static AddFriendController getInstance()
    {
        if (instance == null || instance.netManager != NetManager.getInstance())
        {
            instance = new AddFriendController();
        }
        return instance;
    }

    private AddFriendController()
    {
        netManager = NetManager.getInstance();
        netManager.registUnDesMsg(MSGType.MSGReqAddFriend, onMSGReqAddFriend);
        netManager.registUnDesMsg(MSGType.MSGResOffLineFriend, onMSGResOffLineFriend);
    }

    /// <summary>
    /// Returns the oldest request not handed out yet, or null when none is left.
    /// </summary>
    public MSGReqAddFriend getMsgReqFriend()
    {
        if (queue_reqFriends.Count == 0)
        {
            return null;
        }
        return queue_reqFriends.Dequeue();
    }

    void onMSGReqAddFriend(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGReqAddFriend msg = Serializer.Deserialize<MSGReqAddFriend>(ms);
            queue_reqFriends.Enqueue(msg);
        }
        raiseAddFriendEvent();
    }

    void onMSGResOffLineFriend(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGResOffLineFriend msg = Serializer.Deserialize<MSGResOffLineFriend>(ms);
            if (msg.msgFlag != "SUCCESS")
            {
                UnityEngine.Debug.Log(msg.msgFlag);
                return;
            }
            foreach (MSGReqAddFriend item in msg.ls_addFriends)
            {
                queue_reqFriends.Enqueue(item);
            }
        }
        raiseAddFriendEvent();
    }

    private void raiseAddFriendEvent()
    {
        if (addFriendEvent != null)
        {
            addFriendEvent(this, EventArgs.Empty);
        }
    }
}
