/*
 * On Start, works out the main camera's MyTouchCamera zoom and pan limits from a poster that is
 * width by height world units. It then starts the camera fully zoomed out at maxOrthSize. The main
 * camera must carry that component.
 */
using UnityEngine;

public class testcameracontroller : MonoBehaviour {

    /// <summary>
    /// 正常缩放的尺寸
    /// </summary>
    public float normalSize = 7.2f;

    /// <summary>
    /// 宽
    /// </summary>
    public float width = 20.48f;

    /// <summary>
    /// 高度
    /// </summary>
    public float height = 16.93f;

	// Use this for initialization
	void Start () {
        initCamera();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void initCamera()
    {
        MyTouchCamera newTouchCamera = Camera.main.GetComponent<MyTouchCamera>();


        //先取水平方向 海报宽
        newTouchCamera.normalSize =normalSize/ Camera.main.aspect * 0.5f;  

        //用orthographicSize的值获取当前海报x方向距离屏幕海报之间的距离
        float distanceX = width / Camera.main.aspect;

        //maXorthsize = x方向距离
        newTouchCamera.maxOrthSize = distanceX * 0.5f;

        // Always comes out as width/2: at 16:9, a width of 20.48 gives maxOrthSize 5.76 and
        // distanceMinX 10.24.
        newTouchCamera.distanceMinX = newTouchCamera.maxOrthSize * Camera.main.aspect;

        newTouchCamera.distanceMaxX = -newTouchCamera.distanceMinX;

        // The orthographic terms cancel, leaving height/2, which is 8.465 for the default height.
        newTouchCamera.distanceMinZ = Camera.main.orthographicSize + (height * 0.5f - Camera.main.orthographicSize);

        newTouchCamera.distanceMaxZ = -newTouchCamera.distanceMinZ;

        newTouchCamera.minOrthSize = 3;

        newTouchCamera.smooth = 5;

        
        Camera.main.orthographicSize = newTouchCamera.maxOrthSize;
         


    }
}
