using UnityEngine;

public class testplayani : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public  Animation animation;
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,100),"playani")){
			// Play with no name plays the default clip.
			animation.Play();
		}
	}
}
