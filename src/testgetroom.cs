/*
 * Experiments with LINQ paging over a string-to-int map that Start fills with keys "1" to "10".
 * The buttons take the first four values, find the position of key "4", remove three keys, and
 * take four values after key "4". Those positions rely on keys and values enumerating in the same
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class testgetroom : MonoBehaviour {

    Dictionary<string, int> dic_data = new Dictionary<string, int>();

	// Use this for initialization
	void Start () {
        dic_data["1"] = 1;
        dic_data["2"] = 2;
        dic_data["3"] = 3;
        dic_data["4"] = 4;
        dic_data["5"] = 5;
        dic_data["6"] = 6;
        dic_data["7"] = 7;
        dic_data["8"] = 8;
        dic_data["9"] = 9;
        dic_data["10"] =10;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "获取4个数据"))
        {
            List<int> ls_int = dic_data.Select(item => item.Value).Take(4).ToList();

            Debug.Log("ls_int.Count --->" + ls_int.Count);
            DebugUtils.print(ls_int);
        }


        if (GUI.Button(new Rect(0, 100, 100, 100), "获取索引"))
        {
            List<string> ls_int =dic_data.Select(item => item.Key).ToList();
            int index = ls_int.IndexOf("4");
            Debug.Log("index--->" + index);
        }

        if (GUI.Button(new Rect(0, 200, 100, 100), "删除数据"))
        {
            // Remove returns false for a missing key, so repeated presses leave the map unchanged.
            dic_data.Remove("1");
            dic_data.Remove("3");
            dic_data.Remove("5");
        }

        if (GUI.Button(new Rect(0, 300, 100, 100), "跳过几个数取数据"))
        {
            List<string> ls_int = dic_data.Select(item => item.Key).ToList();
            int index = ls_int.IndexOf("4");

            Debug.Log("index--->" + index);

            // If enumeration follows insertion order, index 3 before the removals yields 5,6,7,8.
            // After keys 1, 3 and 5 are removed, index 1 yields 6,7,8,9.
            List<int> ls_new = dic_data.Select(item => item.Value).Skip(index+1).Take(4).ToList();

            DebugUtils.print(ls_new);
        }
    }
}
