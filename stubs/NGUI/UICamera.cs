// Stand-in for NGUI's UICamera: the camera that sees the UI and finds the object under the pointer.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();

    public static Camera currentCamera = null;
    public static Vector2 lastTouchPosition = Vector2.zero;

    static GameObject mHover;

    Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null)
            {
                mCam = GetComponent<Camera>();
            }
            return mCam;
        }
    }

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera cam in list)
            {
                if (cam != null && cam.enabled)
                {
                    return cam.cachedCamera;
                }
            }
            return null;
        }
    }

    public static GameObject hoveredObject
    {
        get { return mHover; }
    }

    void Awake()
    {
        list.Add(this);
    }

    void OnDestroy()
    {
        list.Remove(this);
        if (list.Count == 0)
        {
            mHover = null;
        }
    }

    /// <summary>
    /// In this stub Update only records the pointer, the camera and the hovered object; it never
    /// sends OnPress, OnClick or OnDrag messages, which NGUI's UICamera raycasts for and sends.
    /// </summary>
    void Update()
    {
        if (mainCamera != cachedCamera)
        {
            return;
        }
        lastTouchPosition = Input.mousePosition;
        currentCamera = cachedCamera;
        mHover = null;
        RaycastHit hit;
        if (Physics.Raycast(cachedCamera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, cachedCamera.cullingMask))
        {
            mHover = hit.collider.gameObject;
        }
    }
}
