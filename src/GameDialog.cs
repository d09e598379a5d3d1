/*
 * Shows or hides the in-game dialog panel, and leaves a game by sending a leave request, clearing
 * the current room and loading the hall scene.
 */
using UnityEngine;

public class GameDialog : MonoBehaviour {

    public UIPanel    panel_dialog;
    
    public void leaveGame() {
        MSGSend.sendMSGReqLeaveGame();
        GlobalController.curRoom = null;
        Utils.asyncToLevel(Flag.HallSceneName);
    }
    
    public void showGameDialog() {
        panel_dialog.gameObject.SetActive(true);
    }

    public void hideGameDialog() {
        panel_dialog.gameObject.SetActive(false);
    }
}
