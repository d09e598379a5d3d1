using UnityEngine;

public class testalignscreen : MonoBehaviour
{

    public Transform mTrans;

    public Camera uiCamera;

    public UIWidget sprite;

	// Use this for initialization
	void Start () {
	
	}
	 
	// Update is called once per frame
	void Update ()
	 {
        if (Input.GetMouseButtonDown(0))
        {
            test();
        }
	 }

    /// <summary>
    /// Moves mTrans to the mouse, keeping the sprite fully on screen, then snaps it to whole
    /// pixels.
    /// </summary>
    void test()
    {
        // Where the mouse is
        Vector3 mp = Input.mousePosition;
        // Normalized to 0..1 viewport space, which ViewportToWorldPoint expects.
        mp.x = Mathf.Clamp01(mp.x / Screen.width);
        mp.y = Mathf.Clamp01(mp.y / Screen.height);

        // Divides out parent scale so the sprite's pixel size is measured in the parent's units.
        float dist = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
        float resolution = Screen.height * 0.5f / dist;

        // Sprite size as a fraction of the screen, used to keep it inside the right and bottom
        // edges.
        Vector2 scrPixelSize = new Vector2(resolution * sprite.width / Screen.width, resolution * sprite.height / Screen.height);
        // Clamp the mouse position

        mp.x = Mathf.Min(mp.x, 1f - scrPixelSize.x);
        // The sprite hangs below the pointer, so y is kept at least one sprite height above the
        // bottom.
        mp.y = Mathf.Max(mp.y, scrPixelSize.y);

        // Convert the mouse coordinates to world space
        mTrans.position = uiCamera.ViewportToWorldPoint(mp);

        // Round the position to the nearest pixel
        mp = mTrans.localPosition;
        // Rounding to whole local units avoids blurry sub-pixel UI rendering.
        mp.x = Mathf.Round(mp.x);
        mp.y = Mathf.Round(mp.y);
        mTrans.localPosition = mp;
    }
}
