/*
 * Shows one status label in a chosen colour style, keeps it fully visible for keepTime seconds,
 * then fades it out. The show methods set font size and colouring, then call showStateDes. That
 * call sets the text and restarts the hold-and-fade cycle that Update runs.
 */
using UnityEngine;
//UIManager管理控制游戏中显示
public class UIManager : MonoBehaviour {

    public OrderCardsController orderCardsController;
    public UILabel label_state;
    float useTime=0;
    bool isFade=false;
    float alphaSpeed=0.5f;
    public float keepTime=2;
    /// <summary>
    /// Gradient colour pairs: green for positive, red for negative, yellow for tips.
    /// </summary>
    Color positiveColorTop=new Color32(51,233,75,255);
    Color positiveColorBottom=new Color32(63,118,72,255);
    Color negativeColorTop=new Color32(246,121,121,255);
    Color negativeColorBottom=new Color32(163,6,6,255);

    Color normalColor = new Color32(255, 255, 255, 255);
    Color tipColorTop = new Color32(242, 255, 163, 255);
    Color tipColorBottom = new Color32(214, 201, 94, 255);
    void Update() {
        // With the defaults, the label stays opaque for 2 seconds, then loses 0.5 alpha per
        // second, so it is gone about 4 seconds after showing.
        if (isFade) {
            useTime+=Time.deltaTime;
            if (useTime>=keepTime) {
                label_state.alpha-=alphaSpeed*Time.deltaTime;
            }
            // Clamping to zero and clearing isFade stops the fade once the label is invisible.
            if (label_state.alpha<=0) {
                label_state.alpha=0;
                isFade=false;
            }
            
        }
    }

    void showStateDes(string state,float keepTime=2,int fontSize=36) {
        label_state.fontSize = fontSize;
        // Overwrites the public keepTime, so each message's hold time stays in force until the
        // next message.
        this.keepTime=keepTime;
        isFade=true;
        label_state.text = state;
        // Resetting alpha and useTime restarts the cycle even if an earlier message was still
        // fading.
        label_state.alpha=1;
        useTime=0;
    }

    /// <summary>
    /// The normal style forces a flat white colour. The other variants apply their gradient colours.
    /// </summary>
    public void showNormalStateDes(string state, float keepTime = 2, int fontSize = 36) {
        label_state.fontSize = fontSize;
        label_state.applyGradient = false;
        label_state.color = normalColor;
        showStateDes(state, keepTime, fontSize);
    }

    public void showTipStateDes(string state, float keepTime = 2, int fontSize = 36) {
        label_state.fontSize = fontSize;
        label_state.applyGradient = true;
        label_state.gradientTop = tipColorTop;
        label_state.gradientBottom = tipColorBottom;
        showStateDes(state, keepTime, fontSize);
    }

    void showPostiveState(string state,float keepTime=2,int fontSize=36) {
        label_state.fontSize = fontSize;
        label_state.applyGradient=true;
        label_state.gradientTop=positiveColorTop;
        label_state.gradientBottom=positiveColorBottom;
        showStateDes(state, keepTime, fontSize);
    }

    void showNegativeState(string state,float keepTime=2,int fontSize=36) {
        label_state.fontSize = fontSize;
        label_state.applyGradient=true;
        label_state.gradientTop=negativeColorTop;
        label_state.gradientBottom=negativeColorBottom;
        showStateDes(state, keepTime, fontSize);
    }

    /// <summary>
    /// Picks the green or red style by isPostive.
    /// </summary>
    public void showPNState(string state,bool isPostive,float keepTime=2,int fontSize=36) {
        if (isPostive) {
            showPostiveState(state, keepTime, fontSize);
        }
        else {
            showNegativeState(state, keepTime, fontSize);
        }
    }

    public void hideState() {
        // Only clears the text; the alpha and any running fade are left as they are.
        label_state.text=string.Empty;
    }

    
}
