/*
 * Draws one 100-by-100 button at the screen's top-left, and its click branch has no statements.
 */
using UnityEngine;

public class testaddbuff : MonoBehaviour {


    public GamePlayerInfoItem gamePlayerInfoItem;


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "addbuff"))
        {
        }
    }
}
