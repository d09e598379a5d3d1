/*
 * Shows the local player's name, coins, diamonds, head picture and win/loss record. Name and money
 * stay current through GlobalController events that Start subscribes and OnDestroy removes.
 */
using System;
using UnityEngine;

public class NewPlayerInfoItem : MonoBehaviour {

    public UILabel label_name;
    public UILabel label_coin;
    public UILabel label_diamond;
    public UILabel label_vicAndfail;
    public UILabel label_Winningpercentage;
    public UISprite sprite_headphoto;

    public RolePlayerInfo currentRole;
	void Start () {
        GlobalController.instance.moneyChangedEvent += new EventHandler(instance_moneyChangedEvent);
        GlobalController.instance.nameChangedEvent += new EventHandler(instance_nameChangedEvent);
        initMyself();
	}

    #region 事件驱动
    void instance_nameChangedEvent(object sender, System.EventArgs e)
    {
        // The new name arrives as the event sender, not in the EventArgs.
        string name = sender as string;
        label_name.text = name;
    }

    void instance_moneyChangedEvent(object sender, System.EventArgs e)
    {
        // The amounts are read again from GlobalController.myInfo; the event carries none.
        label_coin.text = GlobalController.myInfo.Money + string.Empty;
        label_diamond.text = GlobalController.myInfo.Diamond + string.Empty;
    }
    #endregion

    void OnDestroy()
    {
        GlobalController.instance.moneyChangedEvent -= new EventHandler(instance_moneyChangedEvent);
        GlobalController.instance.nameChangedEvent -= new EventHandler(instance_nameChangedEvent); 
    }

    public void initMyself()
    {
        initRoleInfo(GlobalController.rolePlayerInfo);
    }

    public void initRoleInfo(RolePlayerInfo role)
    {
        currentRole = role;
        this.label_name.text = GlobalController.myInfo.Name;
        label_coin.text = GlobalController.myInfo.Money + string.Empty;
        label_diamond.text = GlobalController.myInfo.Diamond + string.Empty;
        // The head sprite name is "h_" followed by the role id.
        sprite_headphoto.spriteName ="h_"+ role.RoleID;

        this.label_vicAndfail.text = string.Format("{0}胜{1}败", currentRole.VictoryNum, currentRole.FailNum);
        int sumNum = currentRole.VictoryNum + currentRole.FailNum;
        // With no games played the ratio would divide by zero, so a fixed text is shown instead.
        if (sumNum == 0)
        {
            label_Winningpercentage.text = "0.0%";
        }
        else
        {
            // Example: 3 wins and 1 loss give 0.75, shown as "75%"; 1 win out of 3 games shows
            // "33.33%".
            label_Winningpercentage.text = ((float)currentRole.VictoryNum / sumNum).ToString("0.##%");
        }
    }  


}
