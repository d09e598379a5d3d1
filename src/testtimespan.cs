/*
 * Three buttons set a fixed moment, capture the current time, and then log the difference between
 * them as days, hours, minutes and seconds.
 */
using UnityEngine;
using System;

public class testtimespan : MonoBehaviour
{
    DateTime dt1;
    DateTime dt2;
    private string DateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        string dateDiff = null;

        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        // Turning both tick counts into TimeSpans and taking Duration gives the absolute gap, so
        // argument order does not matter. An unset field holds the default DateTime of zero ticks,
        // so the gap equals the other value's full tick count.
        TimeSpan ts = ts1.Subtract(ts2).Duration();
        dateDiff = ts.Days.ToString() + "天"
                + ts.Hours.ToString() + "小时"
                + ts.Minutes.ToString() + "分钟"
                + ts.Seconds.ToString() + "秒";

        Debug.Log(dateDiff);
        return dateDiff;
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"dt1"))
        {
            dt1 = new DateTime(2015, 6, 22, 15, 28, 0);
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "dt2"))
        {
            dt2 = DateTime.Now;
        }

        if (GUI.Button(new Rect(0, 200, 100, 100), "计算时差"))
        {
            DateDiff(dt2,dt1);
        }
    }
}
