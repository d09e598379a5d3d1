/*
 * Drives the main camera from mouse and touch input. A one-finger drag pans a target position and
 * a two-finger pinch scales a target orthographic size. LateUpdate then eases the real transform
 * and camera size toward those targets every frame. Drag targets are clamped by getFormatVect so
 * the view extent stays inside the X/Z bounds, and lockPos clamps the actual position while a zoom
 * is still settling. Gestures count only after a press that began over no NGUI object or over the
 * UI root, and stop on release; setFirstScale sets a zoom target and holds off lockPos until that
 * zoom is done.
 */
using UnityEngine;

public class MyTouchCamera : MonoBehaviour
{
	/// <summary>
	/// Target position that LateUpdate eases toward; written by drags, setFormatPos and lockPos.
	/// </summary>
	public Vector3 wantedpos;
	/// <summary>
	/// Target orthographic size; pinches multiply it and setFirstScale replaces it.
	/// </summary>
	public float wantedscale;

	private float oldScale;
	/// <summary>
	/// Bounds combined with the current half-width and half-height of the view to form the clamp
	/// range.
	/// </summary>
	public float distanceMinX;
	public float distanceMaxX;
	public float distanceMinZ;
	public float distanceMaxZ;
	
	public float minOrthSize;
	public float maxOrthSize;
	public float normalSize;

	private Vector2 oldTouchVector;
	/// <summary>
	/// Last screen positions of up to two touches; null means no sample yet, and a non-null slot 1
	/// means the previous sample was two-finger.
	/// </summary>
	private Vector2?[] oldTouchPositions = new Vector2?[2]{null, null};

	private float oldTouchDistance;

	public float firstScale;

	/// <summary>
	/// Set by setFirstScale and cleared once the size is within 0.1 of the target; while set,
	/// LateUpdate does not call lockPos.
	/// </summary>
	bool begin;

	public float ZScale = 5.0f;

	/// <summary>
	/// Lerp factor per second: at 60 fps, 6 * 0.0167 ≈ 0.1, so each frame closes about 10% of the
	/// remaining gap.
	/// </summary>
	public float smooth = 6;


	private UIRoot mRoot;

	/// <summary>
	/// Returns Camera.main, while the transform moved is this component's own.
	/// </summary>
	public Camera Camera
	{
		get
		{
			return Camera.main;
		}
	}
	/// <summary>
	/// Finds the first UIRoot on first use and caches it.
	/// </summary>
	public UIRoot Root
	{
		get
		{
			if(mRoot == null) {
				mRoot = FindObjectOfType<UIRoot>();
			}
			return mRoot;
		}
	}

	public float XScale;
	void Start()
	{
		wantedpos = transform.position;
		wantedscale = Camera.orthographicSize;
	}

	public void setFirstScale ()
	{
		wantedscale = firstScale;
		begin = true;
	}
	
	bool canOperate = false;
	public bool isOperate = true;
	void LateUpdate ()
	{
		transform.position = Vector3.Lerp (transform.position, wantedpos, smooth * Time.deltaTime);
		Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, wantedscale,smooth * Time.deltaTime);

		// Changing the size changes the view extent, so while a normal zoom settles the actual
		// position is re-clamped each frame.
		if(Mathf.Abs(Camera.orthographicSize - wantedscale) > 0.1f && !begin)
		{ 
			lockPos();
		}
		
		if(Mathf.Abs(Camera.orthographicSize - wantedscale) <= 0.1f && begin)
		{
			begin = false;
		}
		
		if (Input.GetMouseButtonDown(0)) {
			// Presses that start on an NGUI widget do not enable panning or pinching.
			if(UICamera.hoveredObject == null || UICamera.hoveredObject == Root.gameObject)
			{
				canOperate = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// Clearing the samples makes the next drag start fresh instead of jumping from a stale
			// position.
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
			canOperate = false;
		}
		
		// This check comes after the press and release bookkeeping, so a release still resets
		// state even when operation is off.
		if(!isOperate) return;
		if(!canOperate) return;
		
		if (Input.touchCount == 0) {
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
		}
		else if (Input.touchCount == 1) {
			// A new sample starts if none exists or the last one was two-finger, so lifting one
			// finger of a pinch does not cause a jump.
			if (oldTouchPositions[0] == null || oldTouchPositions[1] != null) {
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = null;
			}
			else {
				Vector2 newTouchPosition0 = Input.GetTouch(0).position;
				// Pixels are converted to world units: size * 2 is the view height. For example,
				// with size 5 and 1000 px, a 100 px drag is 1 unit. Old minus new moves the camera
				// against the finger.
				Vector3 delats = transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition0) * Camera.orthographicSize / (float) Camera.pixelHeight * 2f).Value);
				wantedpos = getFormatVect(delats,true);
				oldTouchPositions[0] = newTouchPosition0;
			}
		}
		else {
			// The first two-finger frame only records the start positions and their distance.
			if (oldTouchPositions[1] == null) {
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = Input.GetTouch(1).position;
				oldTouchVector = (oldTouchPositions[0] - oldTouchPositions[1]).Value;
				oldTouchDistance = oldTouchVector.magnitude;
			}
			else {
				Vector2 offset = new Vector2(Camera.pixelWidth, Camera.pixelHeight);
				Vector2[] touches = new Vector2[]{Input.GetTouch(0).position, Input.GetTouch(1).position};
				Vector2 newTouchVector = touches[0] - touches[1];
				float newTouchDistance = newTouchVector.magnitude;
				
				Vector3 delats = transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - offset) * Camera.orthographicSize / offset.y).Value);	
				// Old over new distance: spreading the fingers from 200 to 250 px gives 0.8, so
				// size 10 becomes 8 (zoom in).
				wantedscale *= oldTouchDistance / newTouchDistance;
				wantedscale = Mathf.Clamp(wantedscale,minOrthSize,maxOrthSize);
				
				oldTouchPositions[0] = touches[0];
				oldTouchPositions[1] = touches[1];
				
				oldTouchVector = newTouchVector;
				oldTouchDistance = newTouchDistance;
			}
		}
	}

	/// <summary>
	/// Pans within the horizontal plane. Y is dropped and Z is multiplied by ZScale, so dz 1 with
	/// ZScale 5 becomes 5. The result is added to or subtracted from wantedpos. X and Z are clamped
	/// between distanceMax + extent and distanceMin - extent, where extentX is size * aspect and
	/// extentZ is size.
	/// </summary>
	Vector3 getFormatVect (Vector3 dir,bool add = true)
	{

		dir.y = 0;
		dir.z = dir.z * ZScale;
		Vector3 wanted = add ? wantedpos + dir : wantedpos - dir;
		
		float extentX = Camera.orthographicSize * Camera.aspect;
		float extentZ = Camera.orthographicSize;
		
		wanted.x = Mathf.Clamp (wanted.x, distanceMaxX + extentX, distanceMinX - extentX);
		wanted.z = Mathf.Clamp (wanted.z, distanceMaxZ + extentZ, distanceMinZ - extentZ);

		return wanted;
	}

	/// <summary>
	/// Applies the same clamp to wantedpos without moving the camera.
	/// </summary>
	public void setFormatPos ()
	{
	
		float extentX = Camera.orthographicSize * Camera.aspect;
		float extentZ = Camera.orthographicSize;

		float x = Mathf.Clamp (wantedpos.x, distanceMaxX + extentX, distanceMinX - extentX);
		float z = Mathf.Clamp (wantedpos.z, distanceMaxZ + extentZ, distanceMinZ - extentZ);

		wantedpos = new Vector3 (x, wantedpos.y, z);
	}

	/// <summary>
	/// Clamps the actual position and copies it to wantedpos, leaving the ease with no remaining
	/// gap.
	/// </summary>
	public void lockPos ()
	{
		float extentX = Camera.orthographicSize * Camera.aspect;
		float extentZ = Camera.orthographicSize;
		
		float x = Mathf.Clamp (transform.position.x, distanceMaxX + extentX, distanceMinX - extentX);
		float z = Mathf.Clamp (transform.position.z, distanceMaxZ + extentZ, distanceMinZ - extentZ);

		transform.position = new Vector3(x,transform.position.y,z);
		wantedpos = transform.position;
	}
}
