/*
 * Start logs ten ids from getRoomIdByChannelId, checked against a fixed room list. The list never
 * changes, so the results repeat in a cycle of three: 32, 32, 2.
 */
using System.Linq;
using UnityEngine;

public class testsort : MonoBehaviour
{
    int[] roomIds = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 20, 22, 26, 31 };
    private int currentCount;
    private int sortFrame = 3;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            Debug.Log(getRoomIdByChannelId());

        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    private string getRoomIdByChannelId()
    {
        currentCount++;
        // Two calls out of three return the last element plus one, which is 32 here. Every third
        // call (currentCount 3, 6, 9) sorts the ids and searches for a gap.
        if (currentCount % sortFrame != 0)
        {
            int item = roomIds.ElementAt(roomIds.Length - 1);
            return (item + 1) + string.Empty;
        }
        int[] ints = roomIds.OrderBy(item =>
        {
            return item;
        }).ToArray();

        //遍历获取空缺房间id
        for (int i = 0; i < ints.Length; i++)
        {
            // ints[i]-1 > i means some id below ints[i] is missing, and the id just below that
            // entry is returned. With 1,3,5, the check at i=1 is 2 > 1, so 2 is returned.
            if ((ints[i] - 1) > i)
            {
                return (ints[i] - 1) + string.Empty;
            }
        }
        return (ints.Length + 1) + string.Empty; 
    }


   
}
