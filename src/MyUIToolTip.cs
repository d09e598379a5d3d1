/*
 * Shows a tip message on a panel for keepTime seconds, then fades it with the TweenAlpha and hides
 * it after alphaGradientTime. The static Show sends the message to the MyUIToolTip under the
 * GlobalController instance. Each show call restarts mShow, so a new message cancels the previous
 * message's pending fade and gets its full display time.
 */
using UnityEngine;
using System.Collections;

public class MyUIToolTip : MonoBehaviour
{
    //全局提示: 交给常驻Global对象上的提示框显示
    public static void Show(string tipMessage)
    {
        GlobalController.instance.GetComponentInChildren<MyUIToolTip>().show(tipMessage);
    }

    //消息标签  
    public UILabel label_title;
    //背景贴图  
    public UITexture background;
    //渐变插件  
    public TweenAlpha tweenAlpha;
    //整个面板  
    public UIPanel tipPanel;
    //正常显示的时间  
    public float keepTime = 3.0f;
    //渐变消失的时间  
    public float alphaGradientTime = 1.0f;
    //用来控制背景宽度和标签宽度的，背景始终比标签宽出这个长度  
    public int backgroundWidthOffset = 80;
    private string tipMessage;
    public string TipMessage
    {
        get
        {
            return tipMessage;
        }
        set
        {
            tipMessage = value;
            label_title.text = tipMessage;
        }
    }
    // Use this for initialization  
    void Start()
    {
    }

    /// <summary>
    /// Uses its own display time and leaves the keepTime field unchanged.
    /// </summary>
    public void show(string tipMessage, float keepTime)
    {
        TipMessage = tipMessage;
        tipPanel.gameObject.SetActive(true);
        // Rewinds the tween and disables it, so the panel does not fade until mShow plays it.
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = false;
        // The coroutine is stopped and started by its string name, because StopCoroutine with a
        // name only stops coroutines started by name.
        StopCoroutine("mShow");
        StartCoroutine("mShow", keepTime);
    }
    //调用消息提示  
    public void show(string tipMessage)
    {
        TipMessage = tipMessage;
        tipPanel.gameObject.SetActive(true);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = false;
        StopCoroutine("mShow");
        StartCoroutine("mShow", keepTime);
    }
    IEnumerator mShow(float keepTime)
    {
        //将提示语句面板置顶  
        NGUITools.BringForward(tipPanel.gameObject);
        //调整背景的宽度  
        updateBackgroundWidth();
        //延时一定时间后执行Tween Alpha插件，渐渐透明  
        yield return new WaitForSeconds(keepTime);
        tweenAlpha.PlayForward();
        //等待插件动作完成后，设置panel不可见  
        yield return new WaitForSeconds(alphaGradientTime);
        tipPanel.gameObject.SetActive(false);
    }
    private void updateBackgroundWidth()
    {
        // Reads the label's width as it is after show has set the text.
        background.width = label_title.width + backgroundWidthOffset;
    }
}
