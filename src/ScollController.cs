/*
 * Hides the scroll hint widget as soon as the object this script sits on is dragged.
 */
using UnityEngine;

public class ScollController : MonoBehaviour {
	
    #region Public Variable
    public UIWidget widget_scrolltip;
    #endregion

    #region 中间层函数
    void OnDrag(Vector2 delta)
    {
        if (widget_scrolltip.gameObject.activeSelf == true)
        {
            widget_scrolltip.gameObject.SetActive(false);
        }
    }
    #endregion
}
