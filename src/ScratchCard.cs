/*
 * Animates one card in a stack of scratch cards. Each card has an index and a nextTransform link
 * to the card one index lower. init builds a world-space position tween toward that card, or
 * toward the controller's cardCurTran when there is none, and Fly plays it. After the flight the
 * card's index and depth drop by one. A card flying from index 1 registers with the controller as
 * a shown card, and a card reaching index 0 is reparented and flipped. Events from MyEraser are
 * relayed: an erase raises eraserEvent, and a finished erase calls the controller's confirm.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class ScratchCard : WJGameObject
{

    private ScratchCardController mScratchCardController;

    private GameManager mGameManager;


    public ScratchCard nextTransform;//卡片下一层
    public int index;//该卡片在卡片集合中的索引

    TweenPosition tp;
    TweenScale ts;
    public TweenAlpha ta;

    int nextDepth;//下一张卡片的深度

    public int number;//该卡片所代表的数值

    private bool isErasered;

    UIWidget mUIWidget;

    public ScratchCardController MScratchCardController
    {
        get
        {
            if (mScratchCardController == null)
            {
                mScratchCardController = GetComponentInParent<ScratchCardController>();
            }
            return this.mScratchCardController;
        }
    }

    public GameManager MGameManager
    {
        get
        {

            if (mGameManager == null)
            {
                mGameManager = GameObject.FindGameObjectWithTag(Tags.gameManagerName).GetComponent<GameManager>();
            }
            return this.mGameManager;
        }
    }

    public UIWidget MUIWidget
    {
        get
        {
            if (mUIWidget == null)
            {
                mUIWidget = GetComponent<UIWidget>();
            }
            return this.mUIWidget;
        }
    }

    public MyEraser earser;

    public UILabel label_num;


    /// <summary>
    /// Needs init first, because init creates tp and this coroutine destroys it, so each flight
    /// needs a fresh init.
    /// </summary>
    IEnumerator mFly()
    {
        tp.PlayForward();
        // The card leaving index 1 becomes a front card, so it is added to the controller's shown
        // list.
        if (index == 1)
        {
            MScratchCardController.addFlyCard(this);
        }
        yield return new WaitForSeconds(tp.duration);
        Destroy(tp);
        // The card now takes the place of the next lower card: index 2 becomes 1, and depth takes
        // the value recorded in init.
        this.index--;
        MUIWidget.depth = this.nextDepth;
        #region 为下一个需要运动的卡片制定目的地
        if (this.index == 1)
        {
            // At index 1 nothing lies below, so the next init aims the card at cardCurTran.
            nextTransform = null;
        }
        #endregion
        // A card at index 0 has left the stack; moving it under the UI root takes it out of the
        // container before the 180-degree turn.
        if (this.index == 0)
        {
            transform.parent=Utils.getUIRoot().transform;
            TweenRotation tr = gameObject.AddComponent<TweenRotation>();
            tr.duration = 0.4f;
            tr.from = transform.localEulerAngles;
            tr.to = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 180f, transform.localEulerAngles.z);
            tr.PlayForward();
        }
    }

    public void Fly()
    {
        StartCoroutine(mFly());
    }

    public void updateCard() 
    {
        // This local tween hides the field tp. It moves the card to cardpos, plays back in
        // reverse, then removes itself.
        TweenPosition tp = gameObject.AddComponent<TweenPosition>();
        tp.from = transform.localPosition;
        tp.duration = 0.4f;
        tp.to = MScratchCardController.cardpos.localPosition;
        Debug.Log("tp2.to  "+tp.to);
        tp.PlayForward();
        tp.SetOnFinished(delegate()
            {
                tp.PlayReverse();
                tp.SetOnFinished(() =>
                    {
                        Destroy(tp);
                    }
                    );
            }
        );
    }

    public void init() 
    {
        // All cards run init before any of them flies, so nextDepth is the lower card's depth
        // before it changes; a card with no link keeps its own depth.
        this.nextDepth = nextTransform == null ? getDepth() : nextTransform.getDepth();

        tp = gameObject.AddComponent<TweenPosition>();
        tp.ignoreTimeScale = true;
        tp.worldSpace = true;
        tp.duration = 0.4f;
        tp.from = transform.position;
        tp.to = nextTransform == null ? MScratchCardController.cardCurTran.position : nextTransform.transform.position;

        ts = gameObject.AddComponent<TweenScale>();
        ts.duration = 0.4f;
        ts.from = transform.localScale;
        ts.to = nextTransform == null ? MScratchCardController.cardCurTran.localScale : nextTransform.transform.localScale;
    }

    public int getDepth() 
    {
        return MUIWidget.depth;
    }
	public void setDepth(int depth)
    {
        MUIWidget.depth = depth;
    }

    public void reset(int number) 
    {
        this.number = number;
        earser.resetTex();
        // The label shows the absolute value while number keeps the sign; for example -3 shows
        // "3".
        label_num.text = Mathf.Abs( number)  + "";
    }
    public void initNum(int number)
    {
        this.number = number;
        label_num.text = Mathf.Abs(number) + "";
    }

    /// <summary>
    /// Sets both the component flag and isEnable. disableScratch clears only isEnable, so
    /// canScartch, which reads enabled, still returns true afterwards.
    /// </summary>
    public void enableScartch() 
    {
        earser.enabled = true;
        earser.isEnable = true;
    }
    public void disableScratch()
    {
        earser.isEnable = false;
    }
    public bool canScartch() 
    {
        return earser.enabled;
    }

    public bool IsErasered
    {
        get
        {
            return earser.IsErasered;
        }
    }
    #region 事件
    public event EventHandler eraserEvent;

    public event EventHandler confirmCardEvent;
    #endregion
    private void Awake()
    {
        // The handlers are attached in Awake and removed in OnDestroy, so earser must already be
        // assigned when the card awakes.
        earser.eraseredEvent += new EventHandler(earser_eraseredEvent);
        earser.eraserCompleteEvent += new EventHandler(earser_eraserCompleteEvent);
        earser.activedEvent += new EventHandler(earser_activedEvent);
    }

    void earser_activedEvent(object sender, EventArgs e)
    {
    }

    void earser_eraserCompleteEvent(object sender, EventArgs e)
    {
        // confirm sends the result and destroys the shown cards, including this one, before the
        // tutorial event is raised.
        MScratchCardController.confirm();
        if (Flag.isGameTutorial)
        {
            if (confirmCardEvent != null)
            {
                confirmCardEvent(this, null);
            }
        }
        
    }
    void OnDestroy() 
    {
        // A new delegate for the same method and target compares equal, so these lines remove the
        // handlers added in Awake.
        earser.eraseredEvent -= new EventHandler(earser_eraseredEvent);
        earser.eraserCompleteEvent -= new EventHandler(earser_eraserCompleteEvent);
        earser.activedEvent -= new EventHandler(earser_activedEvent);
    }
    void earser_eraseredEvent(object sender, EventArgs e)
    {
        if (eraserEvent != null)
        {
            eraserEvent(this, null);
        }
    }


}
