/*
 * Animates UI items into swapped slots on a button press. Start records the targets in reverse, so
 * item 0 heads to item 3's position and item 3 to item 0's. Each press tweens every item through a
 * midpoint at x 150 before it reaches its target.
 */
using System.Collections.Generic;
using UnityEngine;

public class testorderani : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reads indices 0 to 3, so the list needs at least four items.
		ls_pos.Add (ls_gameItems [3].transform.localPosition);
		ls_pos.Add (ls_gameItems [1].transform.localPosition);
		ls_pos.Add (ls_gameItems [2].transform.localPosition);
		ls_pos.Add (ls_gameItems [0].transform.localPosition);
	}

	public List<GamePlayerInfoItem> ls_gameItems = new List<GamePlayerInfoItem>();

	private List<Vector3> ls_pos = new List<Vector3>();

	void OnGUI(){
		if (GUI.Button (new Rect(0,0,100,100), "startani")) {
			for (int i = 0; i < ls_gameItems.Count; i++) {
				TweenPosition tp =ls_gameItems[i].gameObject.AddComponent<TweenPosition>();
				Vector3 origin = ls_gameItems[i].transform.localPosition;
				float halfy = (origin.y + ls_pos[i].y)*0.5f;
				Vector3 mid = new Vector3(150,halfy,0);
				tp.from = ls_gameItems[i].transform.localPosition;
				tp.to = mid;
				tp.duration = 0.3f;

				TweenPosition tp2 = ls_gameItems[i].gameObject.AddComponent<TweenPosition>();
				// Disabled so it waits; the first tween's finish callback destroys that tween,
				// enables this one and destroys it once it ends.
				tp2.enabled = false;
				tp2.from = mid;
				tp2.to = ls_pos[i];
				tp2.duration = 0.3f;
				tp.AddOnFinished(
					delegate(){
						Destroy(tp);
						tp2.enabled = true;
						tp2.AddOnFinished(
						
							()=>{
								Destroy(tp2);
							});
					});
			}
		}
	}

	private TweenPosition playAni(Transform trans,Vector3 origin,Vector3 target){
		TweenPosition tp = trans.gameObject.AddComponent<TweenPosition>();
		tp.from = origin;
		tp.to = target;
		tp.duration = 0.4f;
		return tp;
	}
}
