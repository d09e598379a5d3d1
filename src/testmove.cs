/*
 * Calls roleMoveController.init once in Start. Two buttons then call role1.move with arguments (1,
 * 1) and (6, 1). No other field is read here.
 */
using UnityEngine;

public class testmove : MonoBehaviour {

    public Role role1;

    public Role role2;

    public Role role3;

    public int num;

    public RoleMoveController roleMoveController;

    public bool next = true;
	// Use this for initialization
	void Start () {
        roleMoveController.init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "move(1)"))
        {
            role1.move(1,1);
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "move(6)"))
        {
            role1.move(6, 1);
        }
    }
}
