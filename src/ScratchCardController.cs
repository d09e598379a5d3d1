/*
 * Runs the scratch-card flow. showACard or showCards clones cardPrefab into container and flies
 * every card in the stack one slot along. Once the flights end, the cards collected in
 * ls_currentShowScartch get the number and scratching is enabled. The first eraserEvent from a
 * shown card selects that card, hides the others and disables props. confirm, reached when a
 * card's erase completes, sends an order or scratch-complete message according to GameManager
 * state and destroys the shown cards. Tutorial events mark the end of the flights.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using TcpLabCommon;

public class ScratchCardController : MonoBehaviour
{
    public ScratchCard cardPrefab;//卡片用于实例化
    public Transform cardpos;
    
    public Transform destpos;

    public Transform container;//所有卡片的父级 卡片在该目录下时可见

    public Transform[] trans_cardpos;

    /// <summary>
    /// The destination for the front card; flyACard sets it before init reads it.
    /// </summary>
    public Transform cardCurTran;

    /// <summary>
    /// 刷卡依据对象
    /// </summary>
    MSGType scratchType;
    /// <summary>
    /// 刷卡依据对象Id
    /// </summary>
    string scratchId;

    //当前要刮的卡片集
    public List<ScratchCard> ls_currentShowScartch = new List<ScratchCard>();

    ScratchCard currentScratchCard;

    GameManager mgameManager;

    float delayshowcardtime = 0.4f;

    #region 事件
    /// <summary>
    /// 飞出一张卡片结束
    /// </summary>
    public event EventHandler flyACardCompleteEvent;
    /// <summary>
    /// 飞出3张卡片结束
    /// </summary>
    public event EventHandler flyThreeCardComplete;
    #endregion
    void Start()
    {
        // The template stays inactive; generateACard activates each clone.
        cardPrefab.gameObject.SetActive(false);
    }

    public void showWithScratchCard(ScratchCard currentScratchCard)
    {
        this.currentScratchCard = currentScratchCard;
    }

    /// <summary>
    /// 创建一个新的卡片 卡片的属性根据当前的cardPrefab决定
    /// 初始层次 :prefab的深度
    /// 位置 ：cardpos
    /// 缩放 ：prefab的缩放
    /// 
    /// 新卡片的编号取自prefab的编号
    /// 
    /// 新卡片关联编号比自己小1的卡片
    /// </summary>
    void generateACard()
    {

        // The clone starts at cardpos with the prefab's index and scale, then links to the card
        // one index lower.
        ScratchCard flycard = NGUITools.AddChild(container.gameObject, cardPrefab.gameObject).GetComponent<ScratchCard>();
        flycard.transform.position = cardpos.position;
        flycard.transform.localScale = cardPrefab.transform.localScale;
        flycard.setDepth(flycard.GetComponent<UIWidget>().depth);

        flycard.index = cardPrefab.index;
        flycard.gameObject.SetActive(true);

        // Searches only active child cards; FirstOrDefault gives null when none matches, and the
        // clone then flies to cardCurTran.
        ScratchCard nextflycard = GetComponentsInChildren<ScratchCard>().Where(item => item.index == flycard.index - 1).FirstOrDefault();
        flycard.nextTransform = nextflycard;
    }
    public void addFlyCard(ScratchCard scratchCard) 
    {
        ls_currentShowScartch.Add(scratchCard);
    }

    public void showACard(int num) 
    {
        // Cleared before the flight; mFly refills it through addFlyCard when a card leaves index
        // 1.
        ls_currentShowScartch.Clear();
        StartCoroutine(mShowAcard(num));
    }

    IEnumerator mShowAcard(int num)
    {
        yield return new WaitForSeconds(this.delayshowcardtime);
        flyACard(destpos);
        // The 0.8 s wait outlasts the 0.4 s flight tween, so the front card is registered before
        // the list is read.
        yield return new WaitForSeconds(0.8f);
        if (ls_currentShowScartch.Count == 0 || ls_currentShowScartch == null || ls_currentShowScartch[0] == null)
            yield break;
        ls_currentShowScartch[0].initNum(num);
        ls_currentShowScartch[0].enableScartch();

        // The first erase on any shown card removes this handler from every shown card.
        ls_currentShowScartch[0].eraserEvent += new EventHandler(ScratchCardController_eraserEvent);

        if (Flag.isGameTutorial)
        {
            if (flyACardCompleteEvent != null)
            {
                flyACardCompleteEvent(this, null);
            }
        }
    }

    public void showCards(int cardsnum, int num)
    {
        ls_currentShowScartch.Clear();
        StartCoroutine(flyCards(cardsnum, num));
    }

    public void clearCards() 
    {
        // Destroys only the cards in the shown list; the rest of the stack stays.
        foreach (var item in ls_currentShowScartch)
        {
            Destroy(item.gameObject);
        }
        ls_currentShowScartch.Clear();
    }

    /// <summary>
    /// 更新所有卡片的位置
    /// </summary>
    public void updateCard()
    {
        foreach (var item in GetComponentsInChildren<ScratchCard>())
        {
            item.updateCard();
        }
    }

    void flyACard(Transform mtrans)
    {
        cardCurTran = mtrans;
        // A new card is generated first, then every card runs init before any flies, so all tweens
        // read positions and depths before anything moves.
        this.generateACard();
        ScratchCard[] scs = GetComponentsInChildren<ScratchCard>();
        foreach (var item in scs)
        {
            item.init();
        }

        foreach (var item in scs)
        {
            item.Fly();
        }
    }

    /// <summary>
    /// 飞出一张或多张卡片
    /// </summary>
    /// <param name="cardnums">根据cardnums决定飞几张卡片</param>
    /// <param name="num">下一个出现的卡片上的数字</param>
    IEnumerator flyCards(int cardnums, int num)
    {
        // Activates the first cardnums slots, so cardnums must not exceed trans_cardpos.Length;
        // the UIGrid then lays them out.
        for (int i = 0; i < cardnums; i++)
        {
            trans_cardpos[i].gameObject.SetActive(true);
        }
        trans_cardpos[0].parent.GetComponent<UIGrid>().Reposition();

        yield return new WaitForSeconds(this.delayshowcardtime);
        for (int i = 0; i < cardnums; i++)
        {
            // Each pass flies the stack toward one slot, 0.5 s apart, and each pass adds the card
            // leaving index 1 to the shown list.
            this.flyACard(trans_cardpos[i]);
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < ls_currentShowScartch.Count;  i++)
        {
            ls_currentShowScartch[i].initNum(num);
            ls_currentShowScartch[i].enableScartch();
            ls_currentShowScartch[i].eraserEvent += new EventHandler(ScratchCardController_eraserEvent);
        }

        if (Flag.isGameTutorial)
        {
            if (flyThreeCardComplete != null)
            {
                flyThreeCardComplete(this, null);
            }
        }
    }

    void ScratchCardController_eraserEvent(object sender, EventArgs e)
    {
        // The sender is the ScratchCard, because ScratchCard raises eraserEvent with itself.
        ScratchCard sc = sender as ScratchCard;
        currentScratchCard = sc;
        MGameManager.myPropItemsController.setEnableProp(false);
        foreach (var item in ls_currentShowScartch)
        {
            // Unsubscribing here means later erase events on the shown cards run this only once;
            // every card except the chosen one is hidden.
            item.eraserEvent -= new EventHandler(ScratchCardController_eraserEvent);
            if (!item.Equals(sc))
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public void confirm()
    {

        // The Ordering state sends the chosen card's number, and ScratchCarding sends the circle
        // with the type and id stored by showScratchCard. Any other state sends nothing but still
        // clears the cards.
        if (MGameManager.MState == GameManager.State.Ordering)
        {   //如果是订单            
            MSGSend.sendMSGOrder(currentScratchCard.number);
        }
        if (MGameManager.MState == GameManager.State.ScratchCarding)
        {//如果是普通卡片刮卡

            MSGSend.sendMSGCompleteScratch(MGameManager.gameInfoController.circle, scratchType, scratchId);
        }
        clearCards();
    }

    public GameManager MGameManager
    {
        get
        {
            if (mgameManager == null)
            {
                mgameManager = Utils.getGameManager();
            }
            return this.mgameManager;
        }
    }

    public void reset(int number)
    {
    }

    /// <summary>
    /// Acts only on the first shown card; with no shown cards it does nothing.
    /// </summary>
    public void showScratchCard()
    {
        if (ls_currentShowScartch.Count == 0 || ls_currentShowScartch == null)
            return;
        ls_currentShowScartch[0].gameObject.SetActive(true);
    }

    public void showScratchCard(MSGType scratchType, string scratchId, int num)
    {
        this.showACard(num);
        // The type and id are stored right after the coroutine starts and before its first wait
        // ends, so confirm sees them.
        this.scratchType = scratchType;
        this.scratchId = scratchId;
    }

    public void hideScratchCard()
    {
        if (ls_currentShowScartch.Count == 0 || ls_currentShowScartch == null)
            return;
        ls_currentShowScartch[0].gameObject.SetActive(false);
    }

    public bool canCurScratch() 
    {
        if (ls_currentShowScartch.Count == 0 || ls_currentShowScartch == null)
            return false;
        return ls_currentShowScartch[0].canScartch();
    }
}
