/*
 * Fills the end-of-game results screen: each score entry goes to the row at the same position. The
 * local player's entry also sets the win or loss banner, plays a matching role motion and credits
 * the won coins. It then stops the scene audio and plays the victory or failure sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//结算界面
public class NewScoreItemController : MonoBehaviour {
    public UISprite sprite_victOrFail;
    public GenSceneAudio gsa;

    public OnlyRoleShowController onlyRoleShowController;
    /// <summary>
    /// save the item in the list
    /// </summary>
    public List<NewScoreItem> ls_scoreItems=new List<NewScoreItem>();
    public Dictionary<string, Score> dic_scores = new Dictionary<string, Score>();

	
	GameManager mGameManager;
	/// <summary>
	/// Looked up once on first use and cached.
	/// </summary>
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
        for (int i = 0; i < dic_scores.Count; i++) {
            // ElementAt follows the dictionary's enumeration order, so row i shows the i-th entry
            // and the list needs at least as many rows as there are entries.
            var item = dic_scores.ElementAt(i);
            if (Utils.isMyself(item.Key)) {
                var score = dic_scores.ElementAt(i);
                bool isVictory = score.Value.Victory;
                sprite_victOrFail.spriteName = isVictory ? Flag.victName : Flag.failName;

                string motionPrefix = isVictory ? Utils.getMotion(string.Empty, "胜利动作") : Utils.getMotion(string.Empty, "失败动作");
                onlyRoleShowController.showRole(GlobalController.rolePlayerInfo,motionPrefix);
                var coinItem = dic_scores.ElementAt(i);
                // Credits the coin change, which may be zero or negative, once for the local
                // player.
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
            
            ls_scoreItems[i].gameObject.SetActive(true);
            ls_scoreItems[i].init(dic_scores.ElementAt(i).Value);
        }
    }

    IEnumerator delayIdle(float delayTime) {
        // After the delay, plays the role's current idle motion on the display.
        yield return new WaitForSeconds(delayTime);
        string motionName = Utils.getIdelMotion(GlobalController.rolePlayerInfo.CurrentIdleMotion);
        onlyRoleShowController.addMotion(motionName);
    }
}
