/*
 * After startTimer, checks every interval seconds how long it has been since
 * GlobalController.sendTime. It sends a connection-verify message only when at least maxTime
 * seconds have passed; stopTimer cancels the checks.
 */
using UnityEngine;

public class TimeOutManager : MonoBehaviour {

    public int interval = 30;
    public int maxTime = 30;

    public void startTimer()
    {
        InvokeRepeating("sendMSGVerifyConnect", interval, interval);

    }

    public void stopTimer()
    {
        CancelInvoke("sendMSGVerifyConnect");
    }

    void sendMSGVerifyConnect()
    {
        float curTime = Time.time;
        float dis = curTime - GlobalController.sendTime;
        if (dis < maxTime)
        {
            return;
        }
        MSGSend.sendMSGVerifyConnect();
    }


}
