using UnityEngine;

public class testonsumbit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public UILabel label_des;
	public UIInput myInput;
	private int i = 0;
	public void OnSumbit(){
		// Shows how many times submit fired, counting from 0.
		label_des.text =string.Empty +(i++);
	}

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,100),"程序弹出输入框1")){
			// Opens the input from code, which on mobile brings up the keyboard.
			myInput.isSelected = true;
		}
		if(GUI.Button(new Rect(0,100,100,100),"程序弹出输入框2")){
			myInput.selectAllTextOnFocus = true;
		}
	}
}
