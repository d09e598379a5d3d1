/*
 * Shows or hides the prop card panel and forwards add and remove calls to PropCardItemsController,
 * which is filled from the player's props at Start.
 */
using UnityEngine;

public class MyPropCardsController : MonoBehaviour {

	public PropCardItemsController pcic;

	public UIPanel myProppanel;

	void Start() {
		pcic.init ();
	}

	public void showMyProppanel () {
		myProppanel.gameObject.SetActive(true);
	}

	public void hideMyProppanel () {
		myProppanel.gameObject.SetActive (false);
	}

	public void addItem (string propid, int num, bool isRefresh) {
		pcic.addItem (propid, num, isRefresh);
	}

	public void removeItem (string propid, int num) {
		pcic.removeItem (propid, num);
	}
}
