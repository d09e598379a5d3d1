/*
 * Each button plays two clips at once at the world origin; PlayClipAtPoint creates a temporary
 * AudioSource for each clip, so the two overlap.
 */
using UnityEngine;

public class testplaygamesound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public AudioClip victoryclip;
	public AudioClip failclip;
	public AudioClip boywinclip;
	public AudioClip boyfailclip;

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,100),"播放胜利")){
			AudioSource.PlayClipAtPoint(victoryclip,Vector3.zero);
			AudioSource.PlayClipAtPoint(boywinclip,Vector3.zero);
		}
		if(GUI.Button(new Rect(0,100,100,100),"播放失败")){
			AudioSource.PlayClipAtPoint(failclip,Vector3.zero);
			AudioSource.PlayClipAtPoint(boyfailclip,Vector3.zero);
		}
	}
}
