/*
 * Erases an NGUI UITexture under the dragged pointer. init copies the original into cloneTexture
 * and works out the scale from display size to texture pixels. OnPress stores the start point,
 * each OnDrag turns the mouse position into texture coordinates and paints a line from the
 * previous point with MyDrawing. IsErasered raises eraseredEvent when it changes, and resetTex
 * restores a fresh copy.
 */
using UnityEngine;
using System;

public class NGUIEraser : MonoBehaviour
{
	private Texture2D cloneTexture;
	
	private Vector2 originScreenPoint;
	
	private UITexture texture;

	public event EventHandler eraseredEvent;


	[Range(1, 100)]
	public float width = 25f;
	[Range(1, 100)]
	public float hardness = 10f;
	[Range(0.0f, 10.0f)]
	public float zoomX = 1.0f;
	public float zoomY = 1.0f;
	public MyDrawing.Samples AntiAlias = MyDrawing.Samples.Samples32;
	
	//用来保存最后滑出的坐标
	private Vector2 dragEnd;
	//中间变量
	private float scaleW;
	private float scaleH;

	/// <summary>
	/// Fires only on a real change, passing the new bool as the sender.
	/// </summary>
	public bool IsErasered{
		set{
			if(isErasered == value){
				return;
			}
			isErasered = value;
			//raise event
			if(this.eraseredEvent != null){
				eraseredEvent(isErasered,null);
			}
		}
		get{return isErasered;}
	}
	
	//原始Teture 
	private Texture2D orignTexture;

	private bool isErasered = false;

	void Awake(){
		init ();
	}

	public void init(){
		texture = gameObject.GetComponent<UITexture>();
		orignTexture = texture.mainTexture as Texture2D;
		
		originScreenPoint = UICamera.mainCamera.WorldToScreenPoint(texture.transform.position);
		originScreenPoint =new Vector2(originScreenPoint.x,Screen.height - originScreenPoint.y);
		//计算伸缩比例
		//texture.width  texture.height 中有boder和padding
		scaleW = (float)texture.width / UIRoot.GetPixelSizeAdjustment(texture.gameObject);
		scaleH = (float)texture.height  / UIRoot.GetPixelSizeAdjustment(texture.gameObject);

		// Rounded to one decimal, e.g. 300 display pixels over a 256-pixel texture gives 1.17,
		// stored as 1.2.
		zoomX = (float)Math.Round(scaleW / texture.mainTexture.width,1);
		zoomY = (float)Math.Round(scaleH / texture.mainTexture.height,1);
		resetTex ();
	}

	public void resetTex(){
		//使用时再new 看上去本来应该放到Awake 和 init 的东西 放到了这里 目的是为重置方法而服务
		cloneTexture = new Texture2D(orignTexture.width,orignTexture.height);
		cloneTexture.SetPixels(orignTexture.GetPixels());
		cloneTexture.Apply();
		texture.mainTexture = cloneTexture;
		IsErasered = false;
	}

	void OnPress(bool isDown)
	{
		if (isDown) {
			dragEnd = getReleativePoint (Input.mousePosition);
		}else{
			// Zero means no previous point, so the next stroke starts as a dot; a real point at
			// (0,0) is treated the same way.
			dragEnd = Vector2.zero;
		}
	}

	void OnDrag(Vector2 delta)
	{
		Eraser (getReleativePoint (Input.mousePosition), dragEnd);
	}

	/// <summary>
	/// 在cloneTexture上画擦除路径
	/// </summary>
	/// <param name="p1">P1.</param>
	/// <param name="p2">P2.</param>
	private void Eraser(Vector2 p1, Vector2 p2){
		MyDrawing.NumSamples = AntiAlias;
		if (p2 == Vector2.zero) {
			p2 = p1;
		}
		MyDrawing.PaintLine(p1, p2, width, new Color(), hardness, cloneTexture);

		// The next drag segment continues from this point.
		dragEnd = p1;

		// Uploads the changed pixels so the UITexture shows them.
		cloneTexture.Apply();
	}
	
	
	private Vector2  getReleativePoint(Vector2 screenPoint){
		Vector2 tmpPoint =new Vector2(screenPoint.x,Screen.height - screenPoint.y);

		tmpPoint -= originScreenPoint;
		Debug.Log ("tmpPoint.x--->" + tmpPoint.x);
		Debug.Log ("scaleW--->" + scaleW);
		// Inverts y against the displayed height so it grows upward, like Texture2D pixel rows.
		tmpPoint.y = scaleH - tmpPoint.y;

		// Converts display pixels to texture pixels, e.g. x 120 at zoom 1.2 becomes 100.
		tmpPoint.x = Mathf.RoundToInt(tmpPoint.x / zoomX);
		tmpPoint.y = Mathf.RoundToInt(tmpPoint.y / zoomY);

		return tmpPoint;
	}

	void OnGUI(){
		if (GUI.Button (new Rect(0,0,100,100), "reset")) {
			resetTex ();
		}
	}

}
