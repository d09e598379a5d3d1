using UnityEngine;

/// <summary>
/// Makes the message box follow the touch point, kept inside clamp bounds.
/// </summary>
public class testusecontentmsgbox : MonoBehaviour {
    public Vector2 offset = new Vector2(0.55F, -0.38F);
    public Vector2 ClampOffsetX = new Vector2(-0.8f, 0.8f);
    public Vector2 ClampOffsetY = new Vector2(-0.8f, 0.8f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButton(0))
        {
            Vector2 pos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
            Debug.Log(pos);
            // Both offsets are added before clamping, so the box stays inside its bounds.
            transform.position = new Vector3(Mathf.Clamp(pos.x + offset.x, ClampOffsetX.x, ClampOffsetX.y), Mathf.Clamp(pos.y + offset.y, ClampOffsetY.x, ClampOffsetY.y), 0);

            // Local z is forced to 0 so the box stays on its parent's plane.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        }    
	}
}
