/*
 * Test harness that initialises rolemove and subscribes to its move-complete event in Start. On a
 * button press it stores a one-entry block map under waypoint key "P3" and then walks dic_blocks.
 * Only the "P3" key is ever written here.
 */
using UnityEngine;
using System.Collections.Generic;

public class testinstanceblock : MonoBehaviour {

    //生成路障
    public WayContainer wayContainer;

    public RoleMoveController rolemove;

    //生成buff
    public BuffController buffController;
    public string buffName;

    Dictionary<string, Dictionary<int, string>> dic_blocks = new Dictionary<string, Dictionary<int, string>>();

	// Use this for initialization
	void Start () {
        rolemove.init();
        rolemove.curMoveComplete += new System.EventHandler(rolemove_curMoveComplete);
	}

    void rolemove_curMoveComplete(object sender, System.EventArgs e)
    {
    } 

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 300, 100, 100), "生成路障"))
        {
            Dictionary<int, string> block = new Dictionary<int, string>();
            block[1] = "shit";
            // The indexer overwrites, so repeated presses replace the "P3" map instead of throwing
            // on a duplicate key.
            dic_blocks["P3"] = block;
            instanceWayBlock();
        }

        if (GUI.Button(new Rect(0, 400, 100, 100), "生成buff"))
        {
        }
    }


    void instanceWayBlock()
    {
        foreach (KeyValuePair<string, Dictionary<int, string>> kv in dic_blocks)
        {
            // dic_blocks[kv.Key] is the same map as kv.Value.
            foreach (KeyValuePair<int, string> kv2 in dic_blocks[kv.Key])
            {
            }
        }
    }


}
