/*
 * A number button: Awake writes num to its label, and a click sends a request to use num, then
 * hides the panel through the parent ShowNumController.
 */
using UnityEngine;

public class ShowNum : MonoBehaviour
{
    public UILabel label_num;

    ShowNumController mshowNumController;

    public ShowNumController MshowNumController 
    {
        get 
        {
            if (mshowNumController == null)
            {
                mshowNumController = GetComponentInParent<ShowNumController>();
            }
            return mshowNumController;
        }
        set 
        {
            mshowNumController = value;
        }
    }
    public int num;
    void Awake()
    {
        // The label is set only once here, so later changes to num do not show.
        label_num.text = num + "";
    }

    void OnClick()
    {
        useNum();
    }

    public void useNum() 
    {
        MSGSend.sendMSGReqUseNum(num);
        MshowNumController.hideMyNumPanel();
    }
}
