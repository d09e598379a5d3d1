/*
 * Shows a count badge for unseen items. Setting NoLookNum to zero clears the label and hides the
 * sprite, and any other value shows it. The add, subtract and reset helpers all go through the
 * property so the badge stays in step.
 */
using UnityEngine;

/// <summary>
/// 本类作用：显示未查看的数量
/// </summary>
public class NoLookController : MonoBehaviour
{

    public UILabel label_num;
    public UISprite sprite_num;
    private int noLookNum;
    public int NoLookNum
    {
        get
        {
            return noLookNum;
        }
        set
        {
            noLookNum = value;
            if (noLookNum == 0)
            {
                label_num.text = string.Empty;
                sprite_num.enabled = false;
                return;
            }
            label_num.text = noLookNum + string.Empty;
            sprite_num.enabled = true;
        }
    }

    public void addNoLookNum(int num)
    {
        NoLookNum += num;
    }

    public void delNoLookNum(int num)
    {
        NoLookNum -= num;
    }

    public void resetNoLookNum()
    {
        NoLookNum = 0;
    }

}
