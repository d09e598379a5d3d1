/*
 * Shows a role's info card: name, coins, win and loss counts, and win rate. It also initializes
 * the preview controller with the same role. Coins, the coin icon and the rename button appear
 * only on the local player's card, and the close button only on other players' cards. Money and
 * name events keep the labels current while the card exists.
 */
using UnityEngine;

public class PlayerInfoItem : MonoBehaviour
{

    public UILabel label_name;
    public UILabel label_coin;
    public UILabel label_vicAndfail;
    public UILabel label_Winningpercentage;
    public UIButton btn_close;
    public UIButton btn_changeName;
    public RolePlayerInfo currentRole;
    public UISprite sprite_coin;
    public PreviewController Pc;

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy. Removing with a new delegate works because
        // delegates compare by target and method.
        GlobalController.instance.moneyChangedEvent += new System.EventHandler(instance_moneyChangedEvent);
        GlobalController.instance.nameChangedEvent += new System.EventHandler(instance_nameChangedEvent);
        initMyself();
    }

    void instance_nameChangedEvent(object sender, System.EventArgs e)
    {
        // The name event passes the new name as its sender.
        string newName = sender as string;
        label_name.text = newName;
    }

    void instance_moneyChangedEvent(object sender, System.EventArgs e)
    {
        // Another player's card keeps its coin label empty.
        label_coin.text = isMyself() ? GlobalController.myInfo.Money + string.Empty : string.Empty;
    }

    void OnDestroy()
    {
        GlobalController.instance.moneyChangedEvent -= new System.EventHandler(instance_moneyChangedEvent);
        GlobalController.instance.nameChangedEvent -= new System.EventHandler(instance_nameChangedEvent);
    }

    public bool isMyself()
    {
        return Utils.isMyself(currentRole.PlayerID);
    }

    public void initMyself()
    {
        initRoleInfo(GlobalController.rolePlayerInfo);
        Pc.isPreview=false;
    }

    /// <summary>
    /// Restores the local player's card only while another role is being previewed.
    /// </summary>
    public void reInitMyself()
    {
        if (Pc.isPreview)
        {
            initRoleInfo(GlobalController.rolePlayerInfo);
            Pc.isPreview = false;
        }
    }

    public void initRoleInfo(RolePlayerInfo role)
    {
        Pc.init(role);
        currentRole = role;
        label_name.text = role.Name;
        bool isMs = Utils.isMyself(role.PlayerID);
        label_coin.text = isMs ? GlobalController.myInfo.Money + string.Empty : string.Empty;
        sprite_coin.gameObject.SetActive(isMs);
        btn_changeName.gameObject.SetActive(isMs);
        btn_close.gameObject.SetActive(!isMs);
        // The win rate uses the format 0.##%. For example, 2 wins and 1 loss give 0.6667, shown as
        // 66.67%. With no games the division would be by zero, so a fixed 0.0% is shown instead.
        label_vicAndfail.text =string.Format("{0}胜{1}败",currentRole.VictoryNum,currentRole.FailNum);
        int totalTime=currentRole.VictoryNum + currentRole.FailNum;
        if (totalTime == 0)
        {
            label_Winningpercentage.text = "0.0%";
        }
        else
        {
            label_Winningpercentage.text = ((float)currentRole.VictoryNum / totalTime).ToString("0.##%");
        }
    }

    public void showBtn(bool isShow)
    {
        btn_close.gameObject.SetActive(isShow);
    }
}
