/*
 * Holds the countdown label and its length, 15 seconds by default.
 */
using UnityEngine;
//控制每一轮游戏的时间计时
[RequireComponent(typeof(TimerUtils))]
public class TimeOutController : MonoBehaviour {
    public UILabel   label_timeout;
    TimerUtils mTimerUtils;
    //倒计时时间
    public float     timeOut=15;

    /// <summary>
    /// Fetches the component on every access; RequireComponent guarantees it exists.
    /// </summary>
    public TimerUtils  MTimerUtils {
		get {
			return GetComponent<TimerUtils>();
		}
	}

}
