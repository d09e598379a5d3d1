/*
 * Two buttons pass currentConfig and wantContent to GameConfig.useDress, with true to put the item
 * on and false to take it off, and keep the returned string as the new config.
 */
using UnityEngine;

public class testusecurrentconfig : MonoBehaviour {
    public string currentConfig;
    public string wantContent;
    void OnGUI()
    {
        //穿衣服
        if (GUI.Button(new Rect(0,0,100,100),"换装"))
        {
              currentConfig =  GameConfig.useDress(currentConfig, wantContent, true);
        }

        //脱衣服
        if (GUI.Button(new Rect(0, 100, 100, 100), "卸妆"))
        {
             currentConfig = GameConfig.useDress(currentConfig, wantContent, false);
        }
    }
}
