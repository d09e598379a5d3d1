/*
 * Drives the main camera through MyTouchCamera. In the Follow state, Update sets wantedpos from
 * curRole each frame; Normal moves to the role once on entry, and Free leaves the camera to the
 * player. initCamera derives the zoom limits and pan bounds from the map size and screen aspect.
 * setRole starts the first zoom when a role first arrives. The movement itself is done by
 * MyTouchCamera's setFormatPos.
 */
using UnityEngine;
using DG.Tweening;

public class NewCameraController : MonoBehaviour
{

    /// <summary>
    /// Added to the role's x and z to get the camera's target; the camera keeps its own y.
    /// </summary>
    public float offsetX;
    public float offsetZ = 43;
    public float smooth = 2;
    public GameObject curRole;

    // 正常缩放时看到的海报宽，海报（地图）的宽和高
    public float normalSize = 7.2f;
    public float width = 20.48f;
    public float height = 16.93f;


    private MyTouchCamera mmyTouchCamera;

    public MyTouchCamera MmyTouchCamera
    {
        get
        {
            if (mmyTouchCamera == null)
            {
                mmyTouchCamera = GetComponent<MyTouchCamera>();
            }
            return mmyTouchCamera;
        }
    }

    void Start()
    {
        MviewState = ViewState.Follow;
    }

    public enum ViewState { Normal, Follow, Free }
    private ViewState mviewState;
    public ViewState MviewState
    {
        get
        {
            return mviewState;
        }

        // Runs the switch on every assignment, even with the same value, which setRole relies on
        // to move the camera again in Normal.
        set
        {
            mviewState = value;
            switch (mviewState)
            {
                case ViewState.Normal:
                    if (curRole != null)
                    {
                        MmyTouchCamera.wantedpos = new Vector3(curRole.transform.position.x + offsetX, gameObject.transform.position.y, curRole.transform.position.z + offsetZ);
                        MmyTouchCamera.setFormatPos();
                    }
                    break;
                case ViewState.Follow:
                    break;
                case ViewState.Free:
                    break;
            }
        }
    }
    private Vector3 wantedPos;

    void Update()
    {
        switch (MviewState)
        {
            case ViewState.Normal:
                break;
            case ViewState.Follow:
                if (curRole != null)
                {
                    MmyTouchCamera.wantedpos = new Vector3(curRole.transform.position.x + offsetX, gameObject.transform.position.y, curRole.transform.position.z + offsetZ);
                    MmyTouchCamera.setFormatPos();
                }
                break;
            case ViewState.Free:
                break;
        }
    }

    public void setView(ViewState viewState, GameObject curRole)
    {
        this.curRole = curRole;
        MviewState = viewState;
    }

    public void setView(ViewState viewState)
    {
        MviewState = viewState;
    }

    public void setRole(GameObject curRole)
    {
        // setFirstScale runs only when going from no role to a role, so switching roles does not
        // zoom again.
        if (this.curRole == null && curRole != null)
        {
            MmyTouchCamera.setFirstScale();
        }
        this.curRole = curRole;
        // Reassigning the current state reruns the setter for the new role.
        MviewState = mviewState;
    }

    /// <summary>
    /// Fits the touch camera to the map: fully zoomed out it shows the map's width, pans stay
    /// inside the map, and the first zoom (when the role arrives) goes to normalSize.
    /// </summary>
    public void initCamera()
    {
        Camera camera = Camera.main;
        // Orthographic size is half the view height, and half-width is size times aspect. At
        // aspect 16/9, normalSize is 7.2/1.778*0.5 ≈ 2.03, a view 7.2 wide, and maxOrthSize is
        // 20.48/1.778*0.5 ≈ 5.76, a view 20.48 wide.
        MmyTouchCamera.normalSize = normalSize / camera.aspect * 0.5f;
        MmyTouchCamera.maxOrthSize = width / camera.aspect * 0.5f;
        // Pan bounds are half the map: ±10.24 on x and ±8.465 on z for the default sizes.
        MmyTouchCamera.distanceMinX = MmyTouchCamera.maxOrthSize * camera.aspect;
        MmyTouchCamera.distanceMaxX = -MmyTouchCamera.distanceMinX;
        MmyTouchCamera.distanceMinZ = height * 0.5f;
        MmyTouchCamera.distanceMaxZ = -MmyTouchCamera.distanceMinZ;
        MmyTouchCamera.firstScale = MmyTouchCamera.normalSize;
        camera.orthographicSize = MmyTouchCamera.maxOrthSize;
        // The zoom target matches the starting size, so the touch camera does not zoom in on its
        // own until setFirstScale.
        MmyTouchCamera.wantedscale = MmyTouchCamera.maxOrthSize;
    }

    /// <summary>
    /// The player's pan and zoom; following a role goes on either way.
    /// </summary>
    public void enableOperate()
    {
        MmyTouchCamera.isOperate = true;
    }

    /// <summary>
    /// Update does not check isOperate, so following the role goes on after this call.
    /// </summary>
    public void disableOperate()
    {
        MmyTouchCamera.isOperate = false;
    }
}
