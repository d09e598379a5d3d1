/*
 * Draws one 100-by-100 immediate-mode button in the top-left corner, and its click branch is
 * empty.
 */
using UnityEngine;

public class testaddblock : MonoBehaviour {

    public WayContainer wayContainer;

    public string pIndex;
    public int num;

    public string blockId;


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "添加路障"))
        {
        }
    }
}
