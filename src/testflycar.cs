/*
 * Drives one card in a chain of cards linked through nextTransform. init must run before Fly: it
 * records the next card's depth and adds a 0.4-second TweenPosition. The tween runs from this card
 * to the next card's position, or to the ScratchCardController's cardCurTran when there is no next
 * card. Fly plays the tween, and on finish it removes the tween, steps index down and takes the
 * recorded depth.
 */
using UnityEngine;

public class testflycar : MonoBehaviour {

    public testflycar nextTransform;

    private ScratchCardController mtestflycontroller;

    public int index;

    private TweenPosition tp;

    private int nextDepth;

    private UIWidget mUIWidget;

    public ScratchCardController Mtestflycontroller
    {
        get
        {
            if (mtestflycontroller == null)
            {
                // Searches this object and then its parents, and caches the first
                // ScratchCardController found.
                mtestflycontroller = this.GetComponentInParent<ScratchCardController>();
            }

            return mtestflycontroller;
        }
    }

    public UIWidget MUIWidget
    {
        get
        {
            if (mUIWidget == null)
            {
                mUIWidget = this.GetComponent<UIWidget>();
            }

            return mUIWidget;
        }
    }

    public void Fly()
    {
        tp.PlayForward();

        tp.SetOnFinished(delegate()
        {
            Object.Destroy(tp);

            // index counts the flights left: starting from 2, the first Fly clears the link at 1,
            // and the second reparents the card to the UI root at 0.
            index--;

            this.MUIWidget.depth = nextDepth;

            if (index == 1)
            {
                nextTransform = null;
            }

            if (index == 0)
            {
                this.transform.parent = MUIWidget.root.transform;
            }
        });
    }

    public void updateCard()
    {
        TweenPosition _tweenPosition = this.gameObject.AddComponent<TweenPosition>();
        _tweenPosition.from = this.transform.localPosition;
        _tweenPosition.duration = 0.4f;
        _tweenPosition.to = Mtestflycontroller.cardpos.localPosition;

        _tweenPosition.PlayForward();

        _tweenPosition.SetOnFinished(delegate()
        {
            _tweenPosition.PlayReverse();

            // Replaces the finish callback, so the tween is removed only when the return trip
            // ends.
            _tweenPosition.SetOnFinished(delegate()
            {
                Object.Destroy(_tweenPosition);

            });
        });
    }

    public void init()
    {
        nextDepth = nextTransform != null ? nextTransform.getDepth() : -1;

        //置在后面飞。添加tweenposition
        tp = this.gameObject.AddComponent<TweenPosition>();
        tp.duration = 0.4f;

        tp.from = this.transform.localPosition;
        //to 为上一个的位置，如果没有上一个就在卡其片的位置。
        tp.to = nextTransform != null ? nextTransform.transform.localPosition : Mtestflycontroller.cardCurTran.localPosition;
    }

    public int getDepth()
    {
        return MUIWidget.depth;
    }

    public void setDepth(int depth)
    {
        MUIWidget.depth = depth;
    }

}
