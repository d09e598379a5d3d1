/*
 * Each button press moves the main camera to the next of the Normal, Follow and Free views and
 * swaps the button's sprite to match.
 */
using UnityEngine;

public class ViewController : MonoBehaviour {
    /// <summary>
    /// Holds the enum's default value until the first press.
    /// </summary>
    NewCameraController.ViewState curviewState;
    public UIButton btn_changeViewState;

    NewCameraController mCameraController;
    /// <summary>
    /// Found on the main camera at first use and cached.
    /// </summary>
    public NewCameraController MCameraController {
        get {
            if (mCameraController==null) {
                mCameraController = Camera.main.GetComponent<NewCameraController>();
            }
            return mCameraController;
        }
    }

    public void changeViewState() {
        // Each branch advances one step, tells the camera, then updates the button; a state
        // outside these three is left unchanged.
        if (curviewState==NewCameraController.ViewState.Normal) {
            curviewState=NewCameraController.ViewState.Follow;
            MCameraController.setView(curviewState);
            initCameraBtn();
        }
        else if (curviewState==NewCameraController.ViewState.Follow) {
            curviewState=NewCameraController.ViewState.Free;
            MCameraController.setView(curviewState);
            initCameraBtn();
        }
        else if (curviewState == NewCameraController.ViewState.Free) {
            curviewState = NewCameraController.ViewState.Normal;
            MCameraController.setView(curviewState);
            initCameraBtn();
        }
    }

    void initCameraBtn() {
        // Picks the button sprite name from Flag for the view just set.
        if (curviewState == NewCameraController.ViewState.Normal) {
            btn_changeViewState.normalSprite = Flag.gudingshijiaoName;
        }
        else if (curviewState == NewCameraController.ViewState.Follow) {
            btn_changeViewState.normalSprite = Flag.suodingshijiaoName;
        }
        else if (curviewState == NewCameraController.ViewState.Free) {
            btn_changeViewState.normalSprite = Flag.youdongshijiaoName;
        }
    }
}
