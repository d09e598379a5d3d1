using UnityEngine;

/// <summary>
/// Holds a Tutorial reference for the hall screen; it has no behaviour of its own.
/// </summary>
public class HallTurorialController : MonoBehaviour {

    #region Public Variable
    public Tutorial tutorial;
    #endregion
    #region 系统函数
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
