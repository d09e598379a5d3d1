/*
 * Runs a standalone IMGUI eraser test. It draws bottomTex beneath a writable copy of originTex at
 * (100, 0), scaled by zoom, and holding the left mouse button paints transparent line segments
 * into that copy. resetTex, called at start and by the button, rebuilds the copy from originTex.
 * Update maps the mouse into texel coordinates and joins each frame's point to the previous one.
 */
using System;
using UnityEngine;

public class TestEraser : MonoBehaviour
{
	private void Start()
	{
		this.resetTex();
	}

	private void resetTex()
	{
		this.baseTex = new Texture2D(this.originTex.width, this.originTex.height);
		this.baseTex.SetPixels(this.originTex.GetPixels());
		this.baseTex.Apply();
	}

	private void OnGUI()
	{
		GUI.skin = this.gskin;
		GUI.DrawTexture(new Rect(100f, 0f, this.baseTex.width * this.zoom, this.baseTex.height * this.zoom), this.bottomTex);
		GUI.DrawTexture(new Rect(100f, 0f, this.baseTex.width * this.zoom, this.baseTex.height * this.zoom), this.baseTex);
		if (GUI.Button(new Rect(100f, 0f, 40f, 40f), "重置"))
		{
			this.resetTex();
		}
	}

	private void Update()
	{
		Rect rect = new Rect(100f, 0f, this.baseTex.width * this.zoom, this.baseTex.height * this.zoom);
		Vector2 mouse = Input.mousePosition;
		// Flips the mouse y to match GUI coordinates, which count from the top.
		mouse.y = Screen.height - mouse.y;
		if (Input.GetKeyDown("mouse 0"))
		{
			Debug.Log("Input.mousePosition--->" + Input.mousePosition);
			Debug.Log("mouse--->" + mouse);
			if (rect.Contains(mouse))
			{
				// dragStart only gates the stroke, since a zero value stops painting. The y flip
				// makes texel row 0 the bottom: at zoom 2 with a 512-tall rect, a click 40 px
				// below the top gives (512−40)/2 = 236.
				this.dragStart = mouse - new Vector2(rect.x, rect.y);
				this.dragStart.y = rect.height - this.dragStart.y;
				this.dragStart.x = Mathf.Round(this.dragStart.x / this.zoom);
				this.dragStart.y = Mathf.Round(this.dragStart.y / this.zoom);
				this.dragEnd = mouse - new Vector2(rect.x, rect.y);
				this.dragEnd.x = Mathf.Clamp(this.dragEnd.x, 0f, rect.width);
				this.dragEnd.y = rect.height - Mathf.Clamp(this.dragEnd.y, 0f, rect.height);
				this.dragEnd.x = Mathf.Round(this.dragEnd.x / this.zoom);
				this.dragEnd.y = Mathf.Round(this.dragEnd.y / this.zoom);
			}
			else
			{
				// A press outside the rect leaves painting off until the next press inside.
				this.dragStart = Vector2.zero;
			}
		}
		if (Input.GetKey("mouse 0"))
		{
			if (this.dragStart == Vector2.zero)
			{
				return;
			}
			// Clamping keeps a drag that leaves the rect painting along the image edge.
			this.dragEnd = mouse - new Vector2(rect.x, rect.y);
			this.dragEnd.x = Mathf.Clamp(this.dragEnd.x, 0f, rect.width);
			this.dragEnd.y = rect.height - Mathf.Clamp(this.dragEnd.y, 0f, rect.height);
			this.dragEnd.x = Mathf.Round(this.dragEnd.x / this.zoom);
			this.dragEnd.y = Mathf.Round(this.dragEnd.y / this.zoom);
			// preDrag is the previous frame's dragEnd. After a release it is zero, so the first
			// segment of a stroke becomes a dot.
			this.Eraser(this.dragEnd, this.preDrag);
		}
		if (Input.GetKeyUp("mouse 0") && this.dragStart != Vector2.zero)
		{
			this.dragStart = Vector2.zero;
			this.dragEnd = Vector2.zero;
		}
		// Storing preDrag after the release reset gives the next stroke a zero start.
		this.preDrag = this.dragEnd;
	}

	private void Eraser(Vector2 p1, Vector2 p2)
	{
		Debug.Log("p1--->" + p1);
		Debug.Log("p2--->" + p2);
		MyDrawing.NumSamples = this.AntiAlias;
		// A zero p2 means there is no previous point, so a single dot is painted.
		if (p2 == Vector2.zero)
		{
			p2 = p1;
		}
		MyDrawing.PaintLine(p1, p2, this.width, new Color(0f, 0f, 0f, 0f), this.hardness, this.baseTex);
		this.baseTex.Apply();
	}

	public Texture2D baseTex;

	public Texture2D originTex;

	public Texture2D bottomTex;

	private Vector2 dragStart;

	private Vector2 dragEnd;

	public GUISkin gskin;

	public MyDrawing.BezierPoint[] BezierPoints;

	private Vector2 preDrag;

	public MyDrawing.Samples AntiAlias = MyDrawing.Samples.Samples4;

	public float width = 25f;

	public float hardness = 10f;

	public int zoom = 1;
}
