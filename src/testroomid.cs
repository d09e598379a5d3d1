/*
 * Simulates room-id allocation for one channel with debug buttons. Start creates the room map for
 * channelId, and every button reads that map. addroom asks getRoomIdByChannelId for the lowest
 * free id, leaveroom removes a random room, and showrooms logs the ids held.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class testroomid : MonoBehaviour {
    private int currentCount = 0;
    private int sortFrame = 3;
    Dictionary<string, Dictionary<int, Room>> dic_allRooms = new Dictionary<string, Dictionary<int, Room>>();

    private string channelId = "xxx";
	// Use this for initialization
	void Start () {
        dic_allRooms[channelId] = new Dictionary<int, Room>();
	}
	
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "addroom"))
        {
            Room room = new Room();
            room.Id = getRoomIdByChannelId();
            Debug.Log("addroom   " + room.Id);
            dic_allRooms[channelId].Add(room.Id, room);
        }

        // GUI.Button is evaluated before the count check, so the button is still drawn with no
        // rooms, and a press then does nothing.
        if (GUI.Button(new Rect(0, 100, 100, 100), "leaveroom") && dic_allRooms[channelId].Count > 0)
        {
            int randomIndex = Random.Range(0, dic_allRooms[channelId].Count);
            // ElementAt follows the dictionary's enumeration order, so the random index picks
            // whichever key sits at that position, not the id randomIndex+1.
            int roomId = dic_allRooms[channelId].ElementAt(randomIndex).Key;
            dic_allRooms[channelId].Remove(roomId);
            Debug.Log("leaveroom    " + roomId);
        }

        if (GUI.Button(new Rect(0, 200, 100, 100), "showrooms"))
        {
            foreach (KeyValuePair<int, Room> item in dic_allRooms[channelId])
            {
                Debug.Log("item.Key   " + item.Key);
            }
        }
    }
    
    /// <summary>
    /// Returns the smallest positive id not in use by scanning 1 to Count. Example: rooms {1,2,4}
    /// give 3, and rooms {2,3,5} give 1.
    /// </summary>
    private int getRoomIdByChannelId()
    {
        if (dic_allRooms[channelId].Count == 0)
        {
            return 1;
        }
        //遍历获取空缺房间id
        for (int i = 1; i < dic_allRooms[channelId].Count + 1; i++)
        {
            if (dic_allRooms[channelId].ContainsKey(i))
            {
                continue;
            }
            else
            {
                return i;
            }
        }
        // Reached only when every id from 1 to Count is present, so the ids are exactly 1..Count
        // and Count+1 is the next free one, for example 4 for {1,2,3}.
        return dic_allRooms[channelId].Count + 1;
    }
}
