using UnityEngine;

/// <summary>
/// Button that cycles the camera through Normal, Follow, Free and back to Normal.
/// </summary>
public class ViewController : MonoBehaviour {
    CameraController.ViewState curviewState;
    public UIButton btn_changeViewState;

    CameraController mCameraController;
    public CameraController MCameraController {
        get {
            if (mCameraController==null) {
                // Cached lazily because Camera.main may not exist when this object is created.
                mCameraController = Camera.main.GetComponent<CameraController>();
            }
            return mCameraController;
        }
    }

    /// <summary>
    /// The default enum value is the starting state. Each branch updates the camera and then the
    /// button sprite so they stay in step.
    /// </summary>
    public void changeViewState() {
        if (curviewState==CameraController.ViewState.Normal) {
            curviewState=CameraController.ViewState.Follow;
            MCameraController.setView(curviewState);
            initCameraBtn();
        }
        else if (curviewState==CameraController.ViewState.Follow) {
            curviewState=CameraController.ViewState.Free;
            MCameraController.setView(curviewState);
            initCameraBtn();
        }
        else if (curviewState == CameraController.ViewState.Free) {
            curviewState = CameraController.ViewState.Normal;
            MCameraController.setView(curviewState);
            initCameraBtn();
        }
    }

    void initCameraBtn() {
        if (curviewState == CameraController.ViewState.Normal) {
            btn_changeViewState.normalSprite = Flag.gudingshijiaoName;
        }
        else if (curviewState == CameraController.ViewState.Follow) {
            btn_changeViewState.normalSprite = Flag.suodingshijiaoName;
        }
        else if (curviewState == CameraController.ViewState.Free) {
            btn_changeViewState.normalSprite = Flag.youdongshijiaoName;
        }
    }
}
