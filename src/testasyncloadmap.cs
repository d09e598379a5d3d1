/*
 * One button asks Utils.asyncToLevel to load the level named "map_forest_1".
 */
using UnityEngine;

public class testasyncloadmap : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "异步加载地图"))
        {

            Utils.asyncToLevel("map_forest_1");
        }
    }


}
