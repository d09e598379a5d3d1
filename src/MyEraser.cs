/*
 * Erases a UITexture by painting transparent strokes into a writable copy of its texture while the
 * left mouse button drags, and recognises a back-and-forth scrubbing gesture. init caches the
 * widget's screen origin, its displayed size and the display-to-texel zoom, then calls resetTex to
 * build the copy. Each frame, Update turns the mouse position into texel coordinates and starts a
 * coroutine that paints a segment from the previous point to the current one through MyDrawing.
 * recordCornerPoint logs direction changes. Once enough distinct corners exist, IsActived raises
 * activedEvent, and releasing the button then raises eraserCompleteEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyEraser : MonoBehaviour
{
	/// <summary>
	/// eraseredEvent fires only on the change from false to true, with the bool itself as sender;
	/// resetting to false is silent.
	/// </summary>
	public bool IsErasered
	{
		get
		{
			return this.isErasered;
		}
		set
		{
			if (this.isErasered == value)
			{
				return;
			}
			this.isErasered = value;
			if (!this.isErasered)
			{
				return;
			}
			if (this.eraseredEvent != null)
			{
				this.eraseredEvent(this.isErasered, null);
			}
		}
	}

	public event EventHandler eraseredEvent;

	public event EventHandler activedEvent;

	public event EventHandler eraserCompleteEvent;

	private void Start()
	{
		this.init();
	}

	public void init()
	{
		this.texture = base.gameObject.GetComponent<UITexture>();
		this.orignTexture = (this.texture.mainTexture as Texture2D);
		this.originScreenPoint = UICamera.mainCamera.WorldToScreenPoint(this.texture.transform.position);
		// WorldToScreenPoint counts y from the bottom; flipping it matches the top-down y used for
		// the mouse in Update.
		this.originScreenPoint = new Vector2(this.originScreenPoint.x, Screen.height - this.originScreenPoint.y);
		this.scaleW = this.texture.width / UIRoot.GetPixelSizeAdjustment(this.texture.gameObject);
		this.scaleH = this.texture.height / UIRoot.GetPixelSizeAdjustment(this.texture.gameObject);
		// Zoom is displayed size over texture size, rounded to one decimal. A 1024-wide widget
		// showing a 512-wide texture gives zoomX 2.0, so mouse offset 300 maps to texel 150.
		this.zoomX = (float)Math.Round(this.scaleW / this.texture.mainTexture.width, 1);
		this.zoomY = (float)Math.Round(this.scaleH / this.texture.mainTexture.height, 1);
		this.imgRect = new Rect(0f, 0f, this.scaleW, this.scaleH);
		this.resetTex();
	}

	/// <summary>
	/// Strokes land only in cloneTexture, so orignTexture stays intact and each reset starts from
	/// it again.
	/// </summary>
	public void resetTex()
	{
		Destroy(this.cloneTexture);
		this.cloneTexture = null;
		this.cloneTexture = new Texture2D(this.orignTexture.width, this.orignTexture.height);
		this.cloneTexture.SetPixels(this.orignTexture.GetPixels());
		this.cloneTexture.Apply();
		this.texture.mainTexture = this.cloneTexture;
		this.IsErasered = false;
	}

	private void Update()
	{
		Vector2 point = Input.mousePosition;
		point = new Vector2(point.x, Screen.height - Input.mousePosition.y);
		point -= this.originScreenPoint;
		// A stroke can only start inside imgRect while isEnable is set. The first target is the
		// press point itself, and the corner list and activation are cleared without raising
		// events.
		if (Input.GetKeyDown("mouse 0") && this.isEnable && this.imgRect.Contains(point))
		{
			this.tmpPoint = point;
			this.tmpPoint.y = this.scaleH - this.tmpPoint.y;
			this.tmpPoint.x = Mathf.RoundToInt(this.tmpPoint.x / this.zoomX);
			this.tmpPoint.y = Mathf.RoundToInt(this.tmpPoint.y / this.zoomY);
			this.dragEnd = this.tmpPoint;
			this.isdown = true;
			this.allCornerPoint.Clear();
			this.isActived = false;
		}
		// Once started, painting continues while the button is held even if the pointer leaves the
		// rect, because only isdown is checked here.
		if (Input.GetKey("mouse 0") && this.isdown)
		{
			point.y = this.scaleH - point.y;
			point.x = Mathf.RoundToInt(point.x / this.zoomX);
			point.y = Mathf.RoundToInt(point.y / this.zoomY);
			base.StartCoroutine(this.Eraser(point, this.dragEnd));
		}
		if (Input.GetKeyUp("mouse 0"))
		{
			// A zero dragEnd tells Eraser there is no previous point, so the next stroke begins
			// with a dot.
			this.dragEnd = Vector2.zero;
			this.isdown = false;
			if (this.IsActived && this.eraserCompleteEvent != null)
			{
				this.eraserCompleteEvent(this, null);
			}
		}
	}

	private IEnumerator Eraser(Vector2 p1, Vector2 p2)
	{
		this.IsErasered = true;
		MyDrawing.NumSamples = this.AntiAlias;
		if (p2 == Vector2.zero)
		{
			p2 = p1;
		}
		// The segment runs from the current point back to the previous one. dragEnd then moves to
		// p1 so the next frame continues from here.
		MyDrawing.PaintLine(p1, p2, this.width, this.color, this.hardness, this.cloneTexture);
		this.recordCornerPoint(p1, p2);
		this.dragEnd = p1;
		this.cloneTexture.Apply();
		yield return null;
		yield break;
	}

	public bool IsActived
	{
		get
		{
			return this.isActived;
		}
		set
		{
			if (this.isActived == value)
			{
				return;
			}
			this.isActived = value;
			if (this.isActived && this.activedEvent != null)
			{
				this.activedEvent(this, null);
			}
		}
	}

	private void recordCornerPoint(Vector2 mousePoint, Vector2 orgPoint)
	{
		// If either axis did not move, the segment records nothing and keeps the stored direction.
		float x = (mousePoint - orgPoint).x;
		float y = (mousePoint - orgPoint).y;
		if (x == 0f || y == 0f)
		{
			return;
		}
		// A corner occurs when either axis changes sign against the last stored direction. Before
		// any movement dirX and dirY are 0, so the first diagonal segment always counts.
		if (!this.isSameDir(x, y))
		{
			if (this.allCornerPoint.Count == 0)
			{
				this.allCornerPoint.Add(mousePoint);
			}
			else
			{
				float distX = Mathf.Abs((mousePoint - this.allCornerPoint[this.allCornerPoint.Count - 1]).x);
				float distY = Mathf.Abs((mousePoint - this.allCornerPoint[this.allCornerPoint.Count - 1]).y);
				// A new corner must be more than 20 texels from the last one on at least one axis.
				// For example, a reversal 15 texels right and 10 down from it is ignored as
				// jitter.
				if (distX > this.offsetX || distY > this.offsetY)
				{
					this.allCornerPoint.Add(mousePoint);
					// With activeCount 2, the second recorded corner activates the gesture.
					this.IsActived = (this.allCornerPoint.Count >= this.activeCount);
				}
			}
		}
		this.dirX = (mousePoint - orgPoint).x;
		this.dirY = (mousePoint - orgPoint).y;
	}

	private bool isSameDir(float tmpDirX, float tmpDirY)
	{
		return this.isSameDirX(tmpDirX) && this.isSameDirY(tmpDirY);
	}

	private bool isSameDirX(float tmpDirX)
	{
		return (tmpDirX > 0f && this.dirX > 0f) || (tmpDirX < 0f && this.dirX < 0f);
	}

	private bool isSameDirY(float tmpDirY)
	{
		return (tmpDirY > 0f && this.dirY > 0f) || (tmpDirY < 0f && this.dirY < 0f);
	}

	/// <summary>
	/// Does the same screen-to-texel conversion as Update in a single call.
	/// </summary>
	private Vector2 getReleativePoint(Vector2 screenPoint)
	{
		Vector2 point = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
		point -= this.originScreenPoint;
		point.y = this.scaleH - point.y;
		point.x = Mathf.RoundToInt(point.x / this.zoomX);
		point.y = Mathf.RoundToInt(point.y / this.zoomY);
		return point;
	}

	public Texture2D cloneTexture;

	public float width = 25f;

	public float hardness = 10f;

	public float zoomX = 1f;

	public float zoomY = 1f;

	public MyDrawing.Samples AntiAlias = MyDrawing.Samples.Samples32;

	public bool isEnable = true;

	private Vector2 originScreenPoint;

	private UITexture texture;

	private Vector2 dragEnd;

	private float scaleW;

	private float scaleH;

	public Texture2D orignTexture;

	private List<Vector2> allCornerPoint = new List<Vector2>();

	private float offsetX = 20f;

	private float offsetY = 20f;

	private int activeCount = 2;

	private Rect imgRect;

	private bool isErasered;

	private bool isdown;

	private Vector2 tmpPoint;

	private float dirX;

	private float dirY;

	private bool isActived;

	/// <summary>
	/// The stroke colour is fully transparent black.
	/// </summary>
	private Color color = new Color(0f, 0f, 0f, 0f);

	private int perframe = 5;
}
