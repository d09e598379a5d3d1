/*
 * Makes a name label follow a role's "headpos" child and rescales it as the main camera zooms. The
 * label keeps the same size relative to the world.
 */
using UnityEngine;

public class FollowedName : MonoBehaviour {

	public Transform alignPos;
	public Vector3 offset;
	
	private Camera  uiCamera;
	private float scaleFactor;
	private Vector3 destScale;

    //ui相机
    public Camera UiCamera
    {
        get
        {
            if (uiCamera == null)
            {
                uiCamera=Utils.getUICamera();
            }
            return uiCamera;
        }
    }

    void Update(){
		// Runs every frame and does nothing until alignPos is set.
		setPos ();
	}

	public void initName(string playerId,GameObject curObj,string name,Color mcolor){
		UILabel uilabel_name = GetComponent<UILabel> ();
        uilabel_name.color = mcolor;
		alignPos=curObj.transform.Find("headpos");
		// Product of orthographic size and initial scale; setPos divides it by the current size.
		// With size 5 and scale 1 this is 5, and zooming out to size 10 gives scale 0.5.
		scaleFactor=Camera.main.orthographicSize * transform.localScale.x;
		setPos ();
		uilabel_name.text = name;
	}

	private void setPos(){
		if (alignPos != null) {
			// offset is added after projection, so it is in UI world units rather than scene
			// units.
			transform.position = WorldToUI (alignPos.position) + offset;
			float dScale = scaleFactor / Camera.main.orthographicSize;
			transform.localScale = Vector3.one * dScale;
		}
	}

	//世界坐标转ui坐标
	public Vector3 WorldToUI(Vector3 point){
		Vector3 screenPoint=Camera.main.WorldToScreenPoint (point);
		Vector3 controlPoint = UiCamera.ScreenToWorldPoint (screenPoint);
		controlPoint.z = 0;
		return controlPoint;
	}
}
