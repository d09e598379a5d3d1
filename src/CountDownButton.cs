/*
 * Disables a button for changeTime seconds after a click or a CountDown call. While it counts, the
 * label shows the remaining whole seconds through formatStr; when time runs out, originStr and the
 * button come back. Time spent with the application paused is subtracted from the countdown on
 * resume.
 */
using UnityEngine;
public class CountDownButton : MonoBehaviour
{
    public UIButton btn_countDown;
    public UILabel label_num;

    public float changeTime = 30;
    public string originStr = "换牌";
    public string formatStr = "换牌({0})s";
    public bool clickCountDown = true;

    private float curLeftTime;
    private float curTime;

    private bool isCountout;

    private bool canChange;
    public bool CanChange
    {
        get
        {
            return canChange;
        }

        set
        {
            canChange = value;
            btn_countDown.isEnabled = canChange;
        }
    }

    void Start()
    {
        if (btn_countDown == null)
        {
            btn_countDown = GetComponent<UIButton>();
        }
        if (label_num == null)
        {
            label_num = btn_countDown.GetComponentInChildren<UILabel>();
        }
    }

    public void CountDown()
    {
        CanChange = false;
        curLeftTime = changeTime;
        isCountout = true;
    }

    void OnClick()
    {
        if (!clickCountDown)
        {
            return;
        }
        CountDown();
    }

    void Update()
    {
        if (isCountout)
        {

            curLeftTime -= Time.deltaTime;
            int curLeftTimeInt = (int)curLeftTime;
            // Truncation reaches zero once less than one second remains. With changeTime 30, the
            // label therefore counts from 29 down to 1 before resetting.
            if (curLeftTimeInt == 0)
            {
                label_num.text = originStr;
                CanChange = true;
                isCountout = false;
                return;
            }
            label_num.text = string.Format(formatStr, (int)curLeftTime);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {//不活动状态pauseStatus=true; 记录时间        
            curTime = Time.realtimeSinceStartup;
        }
        else
        {//活动状态 

            if (isCountout == false)
            {
            }
            else
            {
                // Time.deltaTime does not include time spent paused, so the real elapsed time is
                // subtracted here. Clamping to 0 makes the next Update truncate to 0 and finish
                // the countdown.
                curLeftTime -= (Time.realtimeSinceStartup - curTime);
                if (curLeftTime < 0)
                {
                    curLeftTime = 0;
                }
            }
        }
    }
}
