/*
 * Pages a UIGrid sideways one child at a time, sliding it 852 local units with a 0.4 s tween, and
 * enables the left and right buttons only while there is another child in that direction. Start
 * counts the grid children once. Each move changes index and refreshes the buttons before the
 * slide begins. isMove makes further clicks do nothing until the running slide finishes and its
 * tween component is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

public class MapController1 : MonoBehaviour
{
	private void Start()
	{
		// The count is taken only once, so children added to the grid later are not counted.
		this.childNum = this.grid.GetChildList().Count;
		this.initBtnEnable();
	}

	private void Update()
	{
	}

	public void leftMove()
	{
		if (this.isMove)
		{
			return;
		}
		base.StartCoroutine(this.mLeftMove());
	}

	public void rightMove()
	{
		if (this.isMove)
		{
			return;
		}
		base.StartCoroutine(this.mRightMove());
	}

	private IEnumerator mLeftMove()
	{
		// A "left" move advances to the next child: index goes up while the grid shifts −852 on x.
		// With 3 children, going from index 1 to 2 disables the right button.
		this.index++;
		this.initBtnEnable();
		TweenPosition tp = base.gameObject.AddComponent<TweenPosition>();
		tp.duration = 0.4f;
		tp.from = this.grid.transform.localPosition;
		tp.to = tp.from + new Vector3(-852f, 0f, 0f);
		tp.PlayForward();
		// StartCoroutine runs this body up to the first yield, so isMove is already true when
		// leftMove returns.
		this.isMove = true;
		yield return new WaitForSeconds(tp.duration);
		UnityEngine.Object.Destroy(tp);
		this.isMove = false;
		yield break;
	}

	private IEnumerator mRightMove()
	{
		this.index--;
		this.initBtnEnable();
		TweenPosition tp = base.gameObject.AddComponent<TweenPosition>();
		tp.duration = 0.4f;
		tp.from = this.grid.transform.localPosition;
		tp.to = tp.from + new Vector3(852f, 0f, 0f);
		tp.PlayForward();
		this.isMove = true;
		yield return new WaitForSeconds(tp.duration);
		UnityEngine.Object.Destroy(tp);
		this.isMove = false;
		yield break;
	}

	private void initBtnEnable()
	{
		this.btn_left.isEnabled = (this.index > 0);
		this.btn_right.isEnabled = (this.index < this.childNum - 1);
	}

	public UIButton btn_left;

	public UIButton btn_right;

	public UIGrid grid;

	private bool isMove;

	private int index;

	private int childNum;

	public TweenPosition tp;
}
