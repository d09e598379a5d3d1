/*
 * Pans and pinch-zooms an orthographic camera rig from touch input, writing transform.position
 * directly. A mouse press starts operation only when no NGUI widget other than the root is
 * hovered, and release stops it. One touch drags the rig. Two touches scale orthographicSize by
 * the ratio of finger distances and shift the rig so the pinch midpoint stays put. getFormatVect
 * clamps every move to the bounds, widened by the current view size.
 */
using UnityEngine;


public class testmovecamera2 : MonoBehaviour
{
    private Vector2 oldTouchVector;
    private float oldTouchDistance;
    /// <summary>
    /// Slot 0 holds the first finger, and a non-null slot 1 marks that the last frame was a pinch;
    /// when the finger count changes, the positions are reseeded instead of producing a jump.
    /// </summary>
    private Vector2?[] oldTouchPositions = {
                null,
                null
        };
    public Camera camera;
    public float distanceMinX;
    public float distanceMaxX;
	public float distanceMinZ;
	public float distanceMaxZ;
    public float minOrthSize;
    public float maxOrthSize;
	public UIRoot root;
    void Update()
	{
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
        if (Input.touchCount == 0)
        {
           oldTouchPositions[0] = null;
           oldTouchPositions[1] = null;
        }
        else if (Input.touchCount == 1)
        {
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = Input.GetTouch(0).position;
                var dir =this.transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) *
                    camera.orthographicSize / camera.pixelHeight * 2f));
                transform.position =getFormatVect(dir,true);
                oldTouchPositions[0] =newTouchPosition;
            }
        }
        else
        {
            // On the first two-finger frame only the positions and distance are stored, since the
            // zoom ratio needs a previous distance.
            if (oldTouchPositions[1] == null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }
            else
            {
                Vector2 screen = new Vector2(camera.pixelWidth, camera.pixelHeight);

                Vector2[] newTouchPositions = {
                        Input.GetTouch(0).position,
                        Input.GetTouch(1).position
                };
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;
                // The sum of the positions minus the screen size is twice the midpoint's offset
                // from the center; e.g. midpoint (700,500) on a 1000x1000 view with size 5 gives
                // (400,0) * 5 / 1000 = 2 units to the right.
                var dir =this.transform.TransformDirection((Vector3)(((oldTouchPositions[0] + oldTouchPositions[1]) - screen) *
                    camera.orthographicSize / screen.y));
                // Moves toward the pinch midpoint, changes the zoom, then moves back by that offset
                // at the new size, so the spot under the fingers stays in place.
                transform.position =getFormatVect(dir,true);
                float oldSize = camera.orthographicSize;
                // Fingers spreading from 100 to 200 px halve the size, zooming in; fingers moving
                // together zoom out.
                camera.orthographicSize *= oldTouchDistance / newTouchDistance;
                camera.orthographicSize = Mathf.Clamp(camera.orthographicSize,minOrthSize,maxOrthSize);
                transform.position =getFormatVect(dir * camera.orthographicSize / oldSize,false);

                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }

    public float offsetX;
    public float offsetZ;
	private bool canOperate =false ;

	private Vector3 getFormatVect(Vector3 dir,bool add){
		dir.y = 0;
		Vector3 wantPos = add ? transform.position + dir : transform.position - dir;
		// The half-width uses the current size, so the two calls in a pinch clamp with the old and
		// the new size in turn; size 5 and aspect 1.6 give 8.
		float rightOffset = camera.orthographicSize*camera.aspect;
		float topOffset = camera.orthographicSize;
		wantPos.x = Mathf.Clamp(wantPos.x,distanceMaxX+rightOffset,distanceMinX-rightOffset);
		wantPos.z = Mathf.Clamp(wantPos.z,distanceMaxZ+topOffset,distanceMinZ-topOffset);

		return wantPos;
	}
}
