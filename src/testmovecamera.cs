/*
 * Drags a camera rig across the XZ plane with the mouse and eases it toward a target position each
 * frame. Update starts a drag on press only when no NGUI widget other than the root is under the
 * cursor. It turns pixel movement into a world offset, and getFormatVect adds that offset to
 * wantedpos and clamps the result to the bounds.
 */
using UnityEngine;


public class testmovecamera : MonoBehaviour
{
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private Vector2?[] oldTouchPositions = {
                null,
                null
        };
	public float ZScale = 5;
	public Camera camera;
	public float distanceMinX;
	public float distanceMaxX;
	public float distanceMinZ;
	public float distanceMaxZ;
	private Vector3 wantedpos = Vector3.zero;
	public  float smooth = 5;

	void Start()
	{
		// Starting the target at the current position keeps the first Lerp from pulling the rig
		// elsewhere.
		wantedpos = this.transform.position;
	}
	private bool canOperate = false;
	public UIRoot root;
	void Update()
	{
		transform.position = Vector3.Lerp (transform.position, wantedpos, smooth * Time.deltaTime);
		Debug.Log("UICamera.hoveredObject   "+UICamera.hoveredObject);
		if(Input.GetMouseButtonDown(0)){
			if(UICamera.hoveredObject==null||UICamera.hoveredObject==root.gameObject){
				canOperate = true;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			oldTouchPositions [0] = null;
			oldTouchPositions [1] = null;
			canOperate = false;
		}

		if (!canOperate)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
			{
				oldTouchPositions[0] = Input.mousePosition;
				oldTouchPositions[1] = null;
			}
			else
			{
				Vector2 newTouchPosition = Input.mousePosition;
				
				// World units per pixel are 2 * orthographicSize / pixelHeight; with size 5 and
				// 1000 px, a 100 px drag moves 1 unit, opposite to the pointer so the scene
				// follows it.
				var	dir =this.transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) *
					camera.orthographicSize / camera.pixelHeight * 2f));
				wantedpos = getFormatVect(dir,true);
				oldTouchPositions[0] = newTouchPosition;
			}
		}
	}
	private Vector3 getFormatVect(Vector3 dir,bool add){
		dir.y = 0;
		dir.z = dir.z*ZScale;
		Vector3 wantPos = add ? wantedpos + dir : wantedpos - dir;
		float rightOffset = camera.orthographicSize*camera.aspect;
		float topOffset = camera.orthographicSize;
		wantPos.x = Mathf.Clamp(wantPos.x,distanceMaxX+rightOffset,distanceMinX-rightOffset);
		wantPos.z = Mathf.Clamp(wantPos.z,distanceMaxZ+topOffset,distanceMinZ-topOffset);
		
		return wantPos;
	}
}
