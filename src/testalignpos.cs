/*
 * Each frame moves targetwidget sideways to a screen x point between offsetX and the right edge of
 * the screen, and it keeps the widget's own world y and z.
 */
using UnityEngine;

public class testalignpos : MonoBehaviour {

    public UIWidget targetwidget;

    public UIWidget widget1;

    public float offsetX;

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        // Midpoint of offsetX and Screen.width: a width of 1280 and an offsetX of 200 give 200 +
        // 540 = 740.
        float srcx = offsetX + ((Screen.width - offsetX)) * 0.5f;

        Debug.Log("srcx    " + srcx);

        Vector2 _vec = new Vector3(srcx, 0, 0); 
        Vector3 _VecPoint = UICamera.currentCamera.ScreenToWorldPoint(_vec); //屏幕坐标转UI3D坐标
        _VecPoint = new Vector3(_VecPoint.x, targetwidget.transform.position.y, targetwidget.transform.position.z);
        targetwidget.transform.position = _VecPoint; //对准
    }
}
