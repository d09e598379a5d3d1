using UnityEngine;

public class testpetfollow2 : MonoBehaviour {
	private Animation animation;
	public GameObject pet;
	// Use this for initialization
	void Start () {
		animation = pet.GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		if (GUI.Button (new Rect (0, 0, 100, 100), "idle")) {
			// CrossFade blends from the current clip, so switching between idle and walk does not
			// snap.
			animation.CrossFade ("idle");
		}
		if (GUI.Button (new Rect (0, 100, 100, 100), "walk")) {
			animation.CrossFade ("walk");
		}
	}
}
