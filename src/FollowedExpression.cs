/*
 * Shows an expression above a role's "headpos" child. Each frame it projects that point through
 * the main camera into the UI camera's space, and it destroys itself destoyTime seconds after
 * init.
 */
using UnityEngine;

//follow人物头顶表情
public class FollowedExpression : MonoBehaviour
{
    private Transform headpos;
    private Camera uiCamera;
    public float destoyTime=3;
    public float offsetY=2.5f;

    //ui相机
    public Camera UiCamera
    {
        get
        {
            if (uiCamera == null)
            {
                uiCamera = Utils.getUICamera();
            }
            return uiCamera;
        }
    }

    private void Update()
    {
        if (headpos != null)
        {
            setpos();
        }
    }
    private void setpos()
    {
        //设置位置
        transform.position = WorldToUI(new Vector3(headpos.position.x, headpos.position.y+ offsetY, headpos.position.z));
    }

    public void init(string id, GameObject curGameObj)
    {
        // Without a "headpos" child the expression stays where it spawned, since Update then does
        // nothing, but it is still destroyed on time.
        headpos = curGameObj.transform.Find("headpos");
        if (headpos != null)
        {
            setpos();
        }
        Destroy(gameObject, destoyTime);
    }


    //世界坐标转ui坐标
    public Vector3 WorldToUI(Vector3 point)
    {
        // World point to screen through the main camera, then screen to UI world through the UI
        // camera; z is set to 0 so the widget stays on the UI plane.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(point);
        Vector3 controlPoint = UiCamera.ScreenToWorldPoint(screenPoint);
        controlPoint.z = 0;
        return controlPoint;
    }
}
