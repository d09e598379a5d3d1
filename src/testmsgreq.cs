using System.Collections.Generic;
using UnityEngine;

public class testmsgreq : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		// Builds the dictionary only; nothing is sent or kept.
		if(GUI.Button(new Rect(0,0,100,100),"请求胜利")){
			Dictionary<string,KeyValuePair<string,int>> dic = new Dictionary<string, KeyValuePair<string,int>> ();
			dic["1"] = new KeyValuePair<string,int>("1",1);
			dic["2"] = new KeyValuePair<string,int>("2",2);
			dic["3"] = new KeyValuePair<string,int>("3",2);
		}
	}
}
