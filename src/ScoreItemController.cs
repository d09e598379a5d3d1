/*
 * Results screen that fills one row per list entry from the score entry at the same position, then
 * plays the position and scale tweens to bring the panel in. The local player's entry also picks
 * the victory or failure texture and credits its coins. It then stops the scene audio and plays
 * the matching sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
//结算界面
public class ScoreItemController : MonoBehaviour {
    public TweenPosition     tp;
    public TweenScale        ts;
	public Texture2D 		text_vict;
	public Texture2D 		text_fail;
	public UITexture 		texture_victOrFail;
    public GenSceneAudio gsa;
    /// <summary>
    /// save the item in the list
    /// </summary>
    public List<ScoreItem> ls_scoreItems=new List<ScoreItem>();
    public Dictionary<string, Score> dic_scores = new Dictionary<string, Score>();

	GameManager mGameManager;
	public GameManager MGameManager {
		get {
			if (mGameManager==null) {
				mGameManager=Utils.getGameManager();
			}
			return mGameManager;
		}
	}

    public void init(Dictionary<string, Score> dic_scores) {
        this.dic_scores = dic_scores;
        // Loops over the rows, not the scores, so the dictionary must hold at least as many
        // entries as there are rows, taken in enumeration order.
        for (int i = 0; i < ls_scoreItems.Count; i++) {
            var item = dic_scores.ElementAt(i);
			if (Utils.isMyself(item.Key)) {
                var score=dic_scores.ElementAt(i);
                bool isVictory = score.Value.Victory;
				texture_victOrFail.mainTexture = isVictory ? text_vict : text_fail;

                var coinItem=dic_scores.ElementAt(i);
                Utils.addCoin(coinItem.Value.WinCoin);
                gsa.stop();
                if (isVictory) {
                    AudioManager.playSound(AudioManager.getInstance().victorySound);
                    MGameManager.playSound(GlobalController.rolePlayerInfo.RoleID, Utils.getSound(string.Empty, "胜利声音", string.Empty));
                }
                else {
                    AudioManager.playSound(AudioManager.getInstance().failSound);
                    MGameManager.playSound(GlobalController.rolePlayerInfo.RoleID, Utils.getSound(string.Empty, "失败声音", string.Empty));
                }
			}
            ls_scoreItems[i].init(dic_scores.ElementAt(i).Value);
        }
        // The tweens start only after all rows are filled.
        tp.PlayForward();
        ts.PlayForward();
    }
}
