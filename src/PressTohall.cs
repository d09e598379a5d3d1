/*
 * Click handler that clears the game info and loads the hall scene.
 */
using UnityEngine;

public class PressTohall : MonoBehaviour {
    private void OnClick() {
        Destroy(this);
        pressToHall();
    }

    public void pressToHall() {
        GlobalController.gameInfo = null;
        Utils.asyncToLevel(Flag.HallSceneName);
    }
}
