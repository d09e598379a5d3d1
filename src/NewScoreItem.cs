/*
 * Fills one results row from a Score: outcome text, grey on a loss, a win sprite, the player's
 * name and signed coin change.
 */
using UnityEngine;
using System.Linq;
using TcpLabCommon;

public class NewScoreItem : MonoBehaviour {
    public UILabel  label_victory;
    public UILabel  label_name;
    public UILabel  label_coin;
    public UISprite sprite_victory;

    Score score;
	public void init (Score score) {
        this.score = score;
        label_victory.text = score.Victory ? Flag.scoreItemVictName : Flag.scoreItemFailName;
        if (!score.Victory) {
            label_victory.color = Color.gray;
        }
        sprite_victory.gameObject.SetActive(score.Victory);
        label_name.text = getNameByPlayerId(score.PlayerId);
        // Positive amounts get a plus: 50 shows +50, while 0 and -20 show as is.
        label_coin.text = score.WinCoin <= 0 ? score.WinCoin+string.Empty : "+" +score.WinCoin;
	}

    string getNameByPlayerId(string playerId) {
        // Returns the first matching name, or null when the id is not in the game info.
        string name = GlobalController.gameInfo.PlayInfos.Where(item => item.PlayerID == playerId).Select(item => item.Name).FirstOrDefault();
        return name;
    }
}
