/*
 * Drives the in-game result panel. init fills the header labels from the game info, round counter
 * and elapsed timer, then hands the scores to the row controller. showPanel only makes the panel
 * visible.
 */
using UnityEngine;
using System.Collections.Generic;
//控制游戏中小结界面
public class ScoreController : MonoBehaviour {
    public UIPanel scorePanel;
    public NewScoreItemController scoreItemController;

    public GameInfoController gameInfoController;
    public TimeManager timeManager;

    public UILabel label_mode;
    public UILabel label_time;
    public UILabel label_circle;
    public UILabel label_usetime;
    /// <summary>
    /// show ScorePanel
    /// </summary>
    public void showPanel() {
        scorePanel.gameObject.SetActive(true);
    }
    /// <summary>
    /// init GameInfo
    /// </summary>
    void initGameInfo() {
        label_mode.text = GameConfig.getNameByGameMode(GlobalController.gameInfo.GameMode);
        // The multiplier and round labels show the controller's values with a fixed suffix
        // appended.
        label_time.text = gameInfoController.getCurTime() + "倍";
        label_usetime.text = timeManager.getTime();
        label_circle.text=gameInfoController.circle+"轮";
    }
    /// <summary>
    /// init the ScorePanel
    /// </summary>
    /// <param name="dic_scores"></param>
    public void init(Dictionary<string,Score> dic_scores) {
        initGameInfo();
        scoreItemController.init(dic_scores);
    }

    /// <summary>
    /// Drops the game info before loading the hall scene.
    /// </summary>
    public void pressToHall() {
        GlobalController.gameInfo = null;
        Utils.asyncToLevel(Flag.HallSceneName);
    }
}
