/*
 * A button points this object's forward axis at lookatTran, tilting up or down if their heights
 * differ.
 */
using UnityEngine;

public class testlookatnext : MonoBehaviour {

    public string pIndex;

    public int num;

    public WayContainer wayContainer;

    public Transform lookatTran;

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "朝向下个路点"))
        {
            transform.LookAt(lookatTran);
        }
    }
}
