using UnityEngine;

/// <summary>
/// Starts the hall screen's Tutorial on the first visit, and its dress step on a later one.
/// </summary>
public class HallTurorialController : MonoBehaviour {

    #region Public Variable
    public Tutorial tutorial;
    #endregion
    #region 系统函数
    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey(Flag.isHallTurorial))
            tutorial.showPlayerInfo();
        else if (!PlayerPrefs.HasKey(Flag.isDressTurorial))
            tutorial.showDress();
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
