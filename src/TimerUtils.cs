using UnityEngine;
using System;

/// <summary>
/// A countdown of F_TriggerTime seconds. While it runs, triggerAction is called every frame (to
/// show RemainingTime); when the time is up, tick is called and the countdown starts again.
/// </summary>
public class TimerUtils : MonoBehaviour
{
    public float F_TriggerTime;

    public Action tick;

    public Action triggerAction;

    private float usedTime;

    private bool isRunning;

    public float RemainingTime
    {
        get { return Mathf.Max(F_TriggerTime - usedTime, 0); }
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }
        usedTime += Time.deltaTime;
        if (triggerAction != null)
        {
            triggerAction();
        }
        if (usedTime >= F_TriggerTime)
        {
            usedTime = 0;
            if (tick != null)
            {
                tick();
            }
        }
    }

    /// <summary>
    /// Goes on from where StopTimer paused it.
    /// </summary>
    public void StartTimer()
    {
        isRunning = true;
    }

    public void StopTimer()
    {
        isRunning = false;
    }

    public void StopAndResetTimer()
    {
        isRunning = false;
        usedTime = 0;
    }

    public void Restart()
    {
        usedTime = 0;
        isRunning = true;
    }
}
