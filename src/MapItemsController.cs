/*
 * Builds one MapItem per map config under a grid and pages through them with left and right moves,
 * tweening the grid by one item width per step. index tracks the current item, and isMove blocks
 * new moves until a tween ends. When a tween ends, CurrentMapItem follows index. init must run
 * before paging, because childNum and mapItems are filled there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapItemsController : MonoBehaviour {

	public MapItem mapItemPrefab;

	public UIGrid grid;

	public UIScrollView scrollView;

	public List<MapItem> mapItems = new List<MapItem>();

	private HallController hallController;

	public UIButton btn_left;


	public UIButton btn_right;

	private bool isMove;

	private int index;

	private int childNum;

	private MapItem currentMapItem;

	public MapItem CurrentMapItem {
		get {
			return currentMapItem;
		}
		set {
			// Assigning the same item does nothing; otherwise the old item is deselected before
			// the new one is selected.
			if (currentMapItem == value) {
				return;
			}
			if (currentMapItem != null) {
				currentMapItem.IsSelect = false;
			}
			currentMapItem = value;
			currentMapItem.IsSelect = true;
		}
	}

	public void init() {
		for (int i = 0; i < Utils.mapConfigs.MapConfigModel.Length; i++) {
			MapItem newItem =  NGUITools.AddChild(grid.gameObject, mapItemPrefab.gameObject).GetComponent<MapItem>();
			newItem.init(Utils.mapConfigs.MapConfigModel[i]);
			mapItems.Add(newItem);
			if (i == 0) {
				CurrentMapItem = newItem;
			}
		}
		// childNum bounds index for both move directions and the button states.
		childNum = grid.GetChildList().Count;
		initBtnEnable();
		grid.Reposition();
		scrollView.ResetPosition();
	}


	/// <summary>
	/// Re-reads every item's maximum, for example after the battle mode changes; this also resets
	/// each item's count to zero.
	/// </summary>
	public void initMaxNum() {
		MapItem[] mItems = grid.GetComponentsInChildren<MapItem>();
		foreach (MapItem mapItem in mItems) {
			mapItem.initMaxNum();
		}
	}

	public void leftMove() {
		if (isMove) {
			return;
		}
		StartCoroutine(mLeftMove());
	}

	public void rightMove() {
		if (isMove) {
			return;
		}

		StartCoroutine(mRightMove());
	}

	private IEnumerator mLeftMove() {

		// A left move advances index and shifts the grid left by the width of the newly reached
		// item; at the last item nothing happens.
		if (index >= childNum - 1) {
			yield break;
		}

		index += 1;

		int width = mapItems[index].getMapSize();

		initBtnEnable();
		TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		tp.duration = 0.4F;
		tp.from = grid.transform.localPosition;
		tp.to = tp.from + new Vector3(-width, 0, 0);
		
		tp.PlayForward();
		
		// The coroutine runs synchronously up to its first yield, so isMove is already true when
		// leftMove returns.
		isMove = true;
		
		yield return new WaitForSeconds(tp.duration);
		// The tween is removed after its duration, so each move adds a fresh one.
		Destroy(tp);
		
		isMove = false;
		CurrentMapItem = mapItems[index];
	}

	private IEnumerator mRightMove() {
		// Mirrors the left move: at index 0 nothing happens, otherwise the grid shifts right.
		if (index <= 0) {
			yield break;
		}

		index-=1;

		int width = mapItems[index].getMapSize();

		initBtnEnable();
		TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		tp.duration = 0.4F;
		tp.from = grid.transform.localPosition;
		tp.to = tp.from + new Vector3(width, 0, 0);
		
		tp.PlayForward();
		
		isMove = true;
		
		yield return new WaitForSeconds(tp.duration);
		Destroy(tp);
		
		isMove = false;
		CurrentMapItem = mapItems[index];
	}

	/// <summary>
	/// Example: with 3 items, index 0 disables left and enables right, and index 2 does the
	/// reverse.
	/// </summary>
	private void initBtnEnable() {
		btn_left.isEnabled = (index > 0);
		btn_right.isEnabled = (index < (childNum - 1));
	}

}
