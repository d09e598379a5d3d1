/*
 * Toggles a settings panel open and shut by playing a TweenPosition forward or in reverse, and
 * ignores clicks while the panel is between the tween's endpoints.
 */
using UnityEngine;

public class SetttingController : MonoBehaviour 
{

    public TweenPosition tp;

    public UISprite settingContainer;

    bool isExpand;
    bool isPlaying;


    public void operateSetting() 
    {
        if (IsPlaying)
            return;
        if (isExpand)
        {
            tp.PlayReverse();
            isExpand = false;
        }
        else
        {
            tp.PlayForward();
            isExpand = true;
        }
    }

    public bool IsPlaying
    {
        get
        {
            Vector3 pos = settingContainer.transform.localPosition;
            // Playing means y lies strictly between to.y and from.y, which assumes to.y is below
            // from.y; for example from 0 to -200 at y -100 counts as playing.
            return pos.y > tp.to.y && settingContainer.transform.localPosition.y < tp.from.y;
        }
    }
}
