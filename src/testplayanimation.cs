using UnityEngine;

public class testplayanimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public Animation animation;
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,100),"playAni")){
			// Plays the component's default clip.
			animation.Play();
		}
	}
}
