/*
 * Runs the card-change button. changeCard asks ScratchCardController for new cards, disables the
 * button and starts a changeTime-second countdown. Update shows the countdown on the label and
 * re-enables the button when it ends. OnApplicationPause takes the time spent paused off the
 * countdown, since game time does not advance during a pause.
 */
using UnityEngine;

public class ChangeCardController : MonoBehaviour
{
    public ScratchCardController scratchCardController;
    public UIButton btn_changeCard;
    public UILabel label_num;
    public float changeTime = 30;
    public float curLeftTime;
    private bool isCountout;
    private bool canChange;
    private float curTime;

    /// <summary>
    /// The setter also enables or disables the button, so the button always follows canChange.
    /// </summary>
    public bool CanChange
    {
        get
        {
            return canChange;
        }

        set
        {
            canChange = value;
            btn_changeCard.isEnabled = canChange;
        }
    }

    //点击换牌按钮调用此方法，刷新卡牌，并禁用换牌按钮，之后倒计时
    public void changeCard()
    {
        scratchCardController.updateCard();
        CanChange = false;
        curLeftTime = changeTime;
        isCountout = true;
    }

    void Update()
    {
        //倒计时计数
        if (isCountout)
        {
            curLeftTime -= Time.deltaTime;
            // Truncation ends the countdown while up to one second is left; with changeTime 30 the
            // label shows 29 on the first frame and "换牌" once 0.9 s remain.
            int intLeftTime = (int)curLeftTime;
            if (intLeftTime == 0)
            {
                label_num.text = "换牌";
                CanChange = true;
                isCountout = false;
                return;
            }
            label_num.text = string.Format("换牌({0})s", (int)curLeftTime);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Real time at the moment of pausing, read again on resume.
            curTime = Time.realtimeSinceStartup;
        }
        else
        {
            if (!isCountout)
            {
                return;
            }
            // This subtracts the real time since the pause began, which game time does not count.
            curLeftTime -= Time.realtimeSinceStartup - curTime;
            // Without the clamp a value like -3.2 would truncate to -3, never equal 0, and the
            // countdown would not end; at 0 the next Update ends it.
            if (curLeftTime < 0)
            {
                curLeftTime = 0;
            }
        }
    }
}
