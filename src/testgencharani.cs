/*
 * Start adds a new MyGenerateRole, replacing any assigned mgr, and initializes it and the assigned
 * utils. The button asks mgr to build the "middlewoman" character from a dress list that maps
 * "wing" to "wing_@0".
 */
using UnityEngine;
using System.Collections.Generic;

public class testgencharani : MonoBehaviour {

    public MyGenerateRole mgr;

    public Utils utils;

	// Use this for initialization
	void Start () {
        mgr = this.gameObject.AddComponent<MyGenerateRole>();
        mgr.init();
        utils.init();   

	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"获取动画角色"))
        {
            Dictionary<string,string> _dressList =new Dictionary<string,string>();
               
            _dressList.Add("wing","wing_@0");

            mgr.GenerateMyCharacter("middlewoman",_dressList,true);
        }
    }
}
