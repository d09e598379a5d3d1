/*
 * One row of the results list. init shows the win or loss sprite, a background that marks the
 * local player, the player's name and the signed coin change. When there is a streak, it also
 * shows the win streak and its bonus.
 */
using UnityEngine;
using System.Linq;
//结算界面显示的单个玩家信息
public class ScoreItem : MonoBehaviour {
    public UISprite sptite_victOrFail;
    public UISprite sprite_bg;
	public UILabel  label_name;
    public UILabel  label_coin;
    public UILabel  label_steak;
    public UILabel  label_steakAdd;

    Score score;
    /// <summary>
    /// init the item
    /// </summary>
    /// <param name="score"></param>
    public void init(Score score) {
        this.score=score;
        sptite_victOrFail.spriteName = score.Victory ? 
                                        Flag.scoreItemVictName :
                                        Flag.scoreItemFailName;
        sprite_bg.spriteName = Utils.isMyself(score.PlayerId) ? 
                                Flag.scoreItemBgMyself :
                                Flag.scoreItemBgOther;
        label_name.text = getNameByPlayerId(score.PlayerId);
        // Positive amounts get a plus sign: 30 shows +30, while 0 and -10 show as is.
        label_coin.text = score.WinCoin <= 0 ? score.WinCoin + string.Empty : "+" + score.WinCoin;
        label_steak.text = getFormatSteak();
        label_steakAdd.text = getFormatSteakAdd();
    }

    string getNameByPlayerId(string playerId) {
        string name = GlobalController.gameInfo.PlayInfos.Where(item => item.PlayerID == playerId).Select(item => item.Name).FirstOrDefault();
        return name;
    }

    string getFormatSteakAdd() {
        if (score.Streak > 0) {
            // The percent format multiplies by 100 and keeps up to two decimals, so 0.125 shows
            // +12.5%. A streak of zero or below gives empty text.
            string add = score.StreakAdd.ToString("0.##%");
            return "+" + add;
        }
        return string.Empty;
    }

    string getFormatSteak() {
        if (score.Streak > 0) {
            return score.Streak + "连胜";
        }
        return string.Empty;
    }
}
