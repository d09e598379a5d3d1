/*
 * Detects a long press on an NGUI object. A press records the transform position and starts
 * timing, and Update raises LongPressEvent with sender true once the press lasts past
 * _longClickDuration. Release, moving beyond moveOffset, or firing all go through reset, which
 * raises the event with sender false.
 */
using UnityEngine;
using System;

public class NGUILongPress : MonoBehaviour
{
	public float _longClickDuration = 1.0f;
	
	public float moveOffset = 10;
	public event EventHandler LongPressEvent; 
	
	private float cur_Duration;
	
	private bool isBegin;
	
	private Vector3 originPos;


	private void OnPress(bool pressed)
	{
		if (pressed) 
		{
			begin();
		}
		else
		{
			reset();
		}
	}
	
	void Update ()
	{
		if(isBegin)
		{
			// Compares this object's transform position, not the pointer.
			if(Math.Abs(originPos.y - this.transform.position.y) > moveOffset || Math.Abs(originPos.x - this.transform.position.x) > moveOffset)
			{ 
				reset();
				return;
			}
			
			cur_Duration += Time.deltaTime;
			if(cur_Duration > _longClickDuration)
			{
				// reset runs first, so on success listeners get a false call followed by a true
				// call.
				reset();

				if(null != LongPressEvent)
				{
					LongPressEvent(true, null);
				}
			}
		}
	}

	void reset ()
	{
		isBegin = false;
		cur_Duration = 0f;

		if(null != LongPressEvent)
		{
			LongPressEvent(false, null);
		}
	}

	void begin()
	{
		originPos = this.transform.position;
		isBegin = true;
	}
}
