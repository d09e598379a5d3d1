/*
 * One entry in the channel list. init copies the index and name from a ChannelConfigModel into
 * labels. initBusyState maps current over maximum players onto the row of star sprites and picks
 * the background and name colour. A click passes this item to the ChannelItemsController found on
 * it or its parents. The overload taking a count stores it in the model first and clamps the ratio
 * to 0..1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChannelItem : MonoBehaviour
{
    public UILabel channelNum;
    public UILabel channelName;
    public UISprite channelBG;
    public Color32 busyColor;
    public Color32 idleColor;
    public string busyBgName;
    public string idleBgName;
    public string brightStarName;
    public string darkStarName;
    public ChannelConfigModel channelConfigModel;
    public List<UISprite> ls_stars = new List<UISprite>();
    private ChannelItemsController mchannelItemsController = null;
    /// <summary>
    /// Looked up lazily with GetComponentInParent, which checks this object and then its ancestors;
    /// cached once found.
    /// </summary>
    public ChannelItemsController MchannelItemsController
    {
        get
        {
            if (mchannelItemsController == null)
            {
                mchannelItemsController = this.gameObject.GetComponentInParent<ChannelItemsController>();
            }
            return mchannelItemsController;
        }
    }

    public void init(ChannelConfigModel channelConfigModel)
    {
        this.channelConfigModel = channelConfigModel;
        this.channelNum.text = channelConfigModel.Index;
        this.channelName.text = channelConfigModel.Name;
    }

    public void initBusyState()
    {
        // The ratio is scaled to six steps and rounded up: 25 of 100 players gives 1.5, so 2
        // bright stars. Any nonzero count lights at least one. It is unclamped, so a count above
        // the maximum lights every star.
        int busyNum = Mathf.CeilToInt(channelConfigModel.CurrentPlayerNums / (float)channelConfigModel.MaxPlayerNums * 6);

        for (int i = 0; i < ls_stars.Count; i++)
        {
            if (i < busyNum)
            {
                ls_stars[i].spriteName = brightStarName;
            }
            else
            {
                ls_stars[i].spriteName = darkStarName;
            }
        }
        // The threshold is half the star count with integer division: with six stars, up to 3 lit
        // still counts as idle.
        channelBG.spriteName = busyNum <= ls_stars.Count / 2 ? idleBgName : busyBgName;
        channelName.color = busyNum <= ls_stars.Count / 2 ? idleColor : busyColor;
    }

    public void initBusyState(int currentPlayerNums)
    {
        channelConfigModel.CurrentPlayerNums = currentPlayerNums;
        // Clamp01 keeps busyNum within 0..6: 150 of 100 players becomes 1, so 6 stars.
        int busyNum = Mathf.CeilToInt(Mathf.Clamp01(channelConfigModel.CurrentPlayerNums / (float)channelConfigModel.MaxPlayerNums) * 6); 
        Debug.Log("num--->" + busyNum);
        for (int i = 0; i < ls_stars.Count; i++)
        {
            if (i < busyNum)
            {
                ls_stars[i].spriteName = brightStarName;
            }
            else
            {
                ls_stars[i].spriteName = darkStarName;
            }
        }
        channelBG.spriteName = busyNum <= ls_stars.Count / 2 ? idleBgName : busyBgName;
        channelName.color = busyNum <= ls_stars.Count / 2 ? idleColor : busyColor;
    }

    void OnClick()
    {
        // The click is handled by the parent controller's enterHall, which receives this item.
        MchannelItemsController.enterHall(this);
    }

}
