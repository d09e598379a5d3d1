/*
 * On Awake, moves any dress, motion or sound id lists left in GlobalController into the cart under
 * their category. Each list is then set to null so it is used only once. If any list was present,
 * hasMerPass is set and the cart opens in pass mode.
 */
using UnityEngine;

public class MerchandisePassController : MonoBehaviour {
    public MeccartItemsController mic;
    public bool hasMerPass;


    void Awake () {
        if (GlobalController.ls_dress!=null) {
            mic.addContentsToMeccart(GlobalController.ls_dress, "装扮");
            GlobalController.ls_dress=null;
            hasMerPass=true;
        }
        if (GlobalController.ls_motions != null) {
            mic.addContentsToMeccart(GlobalController.ls_motions, "动作");
            GlobalController.ls_motions = null;
            hasMerPass=true;
        }
        if (GlobalController.ls_sounds != null) {
            mic.addContentsToMeccart(GlobalController.ls_sounds, "声音");
            GlobalController.ls_sounds = null;
            hasMerPass=true;
        }
        if (hasMerPass) {
            mic.showAsMeccartPassPanel();
        }
    }
}
