/*
 * Provides a static toURL method that takes no arguments and does nothing when called.
 */
using UnityEngine;

public class APPURL : MonoBehaviour {
    #region 方法
    public static void toURL()
    {
    }
    #endregion
}
