/*
 * Calls SetGameQuality in Awake; that method's body is empty, so no quality setting changes.
 */
using UnityEngine;

public class SetGameQual : MonoBehaviour {

    #region 方法
    void Awake()
    {
        SetGameQuality();
    }

    /// <summary>
    /// 设置游戏画面质量
    /// </summary>
    public void SetGameQuality()
    {
 

    }
    #endregion
}
