/*
 * Draws one top-left button whose click branch is empty.
 */
using UnityEngine;

public class testchoose : MonoBehaviour {

    public ChooseItemsController chooseController;


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "显示并初始化chooseItems"))
        {
        }
    }
}
