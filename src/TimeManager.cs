/*
 * Counts play time in seconds while started and shows it as minutes and seconds. It also adds back
 * the real time spent while the app was paused.
 */
using UnityEngine;
using System;
public class TimeManager : MonoBehaviour {
    private bool isBeginTime;
    public float totalTime;
    private DateTime time;
    void Update() {
        if (!isBeginTime)
            return;
        totalTime += Time.deltaTime;
    }
    private float curTime;
    public string getTime() {
        // Seconds become ticks at 10,000,000 per second, so 125.4 s shows 02:05, and hours are
        // dropped.
        time = new DateTime((long)(totalTime * 10000 * 1000));
        return time.ToString("mm:ss");
    }
    public void beginUpdateTime() {
        isBeginTime = true;
    }
    public void stopUpdateTime() {
        isBeginTime = false;
    }
    void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			curTime = Time.realtimeSinceStartup;
		} else {
			totalTime+=Time.realtimeSinceStartup-curTime;
		}
	}
}
