/*
 * One prop card in the player's prop bar. init sets its sprite from the prop config, a click asks
 * the game manager to use the prop, and holding the card shows a tooltip with its name,
 * description, range and strength. The parent MyPropItemsController marks one card as current by
 * setting MOperateMode: Active raises the card with a short bounce, and DeActive stops any tween
 * and drops the card back to local y 0.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class MyPropItem : MonoBehaviour
{
    NGUILongPress mnguiLongPress;
    public NGUILongPress MnguiLongPress
    {
        get
        {
            // If no component was assigned, one is added on the first read, so reading the
            // property alone creates it.
            if (mnguiLongPress == null)
            {
                mnguiLongPress = gameObject.AddComponent<NGUILongPress>();
            }
            return mnguiLongPress;
        }
        set
        {
            mnguiLongPress = value;
        }
    }

    public UISprite sprite_prop;

    public TweenAlpha ta;

    MyPropItemsController mmyPropItemsController;
    public MyPropItemsController MmyPropItemsController
    {
        get
        {
            if (mmyPropItemsController == null)
            {
                // Found by searching up through the parents on first use, then cached. setCurrent
                // and cancelCurrent need the card to sit under such a controller.
                mmyPropItemsController = GetComponentInParent<MyPropItemsController>();
            }
            return mmyPropItemsController;
        }
    }
    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    public PropCardConfigModel pcc;

    public enum OperateMode
    {
        DeActive,
        Active
    }

    OperateMode mOperateMode;

    public OperateMode MOperateMode
    {
        get
        {
            return mOperateMode;
        }
        set
        {
            mOperateMode = value;
            switch (mOperateMode)
            {
                case OperateMode.DeActive:
                    // Killing running tweens first keeps a bounce in progress from moving the card
                    // again after it has been put back at y 0.
                    transform.DOKill();
                    Vector3 v3 = transform.localPosition;
                    transform.localPosition = new Vector3(v3.x, 0f, v3.z);
                    break;
                case OperateMode.Active:
                    beChoosenAnimation();
                    break;
                default:
                    break;
            }

        }
    }

    public void init(PropCardConfigModel pcc)
    {
        this.pcc = pcc;
        sprite_prop.atlas = Utils.propAltas;
        sprite_prop.spriteName = pcc.PicName;
    }

    public void setCurrent()
    {
        MmyPropItemsController.setCurrent(this);
    }

    public void cancelCurrent()
    {
        MmyPropItemsController.cancelCurrent();
    }

    void OnClick()
    {
        Utils.getGameManager().useProp(this);
    }


    void OnPress(bool isPress)
    {
        if (isPress)
        {
            // Index 4 is the newline, so the tooltip shows the name, the description, the range
            // line and the strength line on four separate lines.
            string showContent = string.Format("{0}{4}{1}{4}攻击范围:{2}{4}攻击强度:{3}",
            pcc.Name, pcc.Description, pcc.Range, pcc.Strength, System.Environment.NewLine);

            UITooltip.Show(showContent);
        }
        else
        {
            UITooltip.Hide();
        }
    }


    void beChoosenAnimation()
    {
        // Each step starts in the previous step's OnComplete: up to 30, down to 20, up to 28, then
        // resting at 25, about 0.26 seconds in all. DOKill runs first so an earlier chain cannot
        // fight this one.
        transform.DOKill();
        transform.DOLocalMoveY(30, 0.08f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            transform.DOLocalMoveY(20, 0.08f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                transform.DOLocalMoveY(28, 0.05f).SetEase(Ease.OutQuad).OnComplete(() =>
                {

                    transform.DOLocalMoveY(25, 0.05f).SetEase(Ease.InQuad);
                });
            });

        });
    }

    /// <summary>
    /// Runs the same chain from its drop to 20 onward and ends at 25.
    /// </summary>
    void dropFromPeak()
    {
        transform.DOLocalMoveY(20, 0.08f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            transform.DOLocalMoveY(28, 0.05f).SetEase(Ease.OutQuad).OnComplete(() =>
            {

                transform.DOLocalMoveY(25, 0.05f).SetEase(Ease.InQuad);
            });
        });
    }

    /// <summary>
    /// Runs only the last two steps of the chain, from 28 to a rest at 25.
    /// </summary>
    void bounceFromLow()
    {
        transform.DOLocalMoveY(28, 0.05f).SetEase(Ease.OutQuad).OnComplete(() =>
        {

            transform.DOLocalMoveY(25, 0.05f).SetEase(Ease.InQuad);
        });
    }

    void settleAtRest()
    {
        transform.DOLocalMoveY(25, 0.05f).SetEase(Ease.InQuad);
    }
}
