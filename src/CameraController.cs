using UnityEngine;
using DG.Tweening;

/// <summary>
/// Places the touch camera at a fixed x/z offset from curRole and keeps the camera's own height.
/// </summary>
public class CameraController : MonoBehaviour
{

    public float offsetX;
    public float offsetZ = 43;
    public float smooth = 2;
    public GameObject curRole;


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
        // Follow is the start state: the camera tracks curRole every frame.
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

        set
        {
            mviewState = value;
            switch (mviewState)
            {
                // Normal snaps once to the role when set, then does not follow.
                case ViewState.Normal:
                    if (curRole != null)
                    {
                        // Example: a role at (10, 0, 5) with offsetX 0 and offsetZ 43 puts the
                        // wanted position at (10, camY, 48).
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
        MviewState = viewState;
        this.curRole = curRole;
    }

    public void setView(ViewState viewState)
    {
        MviewState = viewState;
    }

    public void setRole(GameObject curRole)
    {
        // The first scale is set only when the camera gets its first role.
        if (this.curRole == null && curRole != null)
        {
            MmyTouchCamera.setFirstScale();
        }
        this.curRole = curRole;
        // Setting the property again reapplies the current state, so Normal snaps to the new role.
        MviewState = mviewState;
    }
}
