/*
 * Is one selectable option in the choice panel. init stores the config and shows its description.
 * A click hides the panel and sends the config Id together with the round and choice id held by
 * the parent ChooseItemsController.
 */
using UnityEngine;

public class ChooseItem : MonoBehaviour
{
    public ChooseConfigModel ccm;
    public UIButton btn_choose;
    public UILabel label_des;

    private ChooseItemsController mChooseItemsController;

    /// <summary>
    /// Found with GetComponentInParent on first use and cached, so the item must sit under a
    /// ChooseItemsController.
    /// </summary>
    public ChooseItemsController MChooseItemsController
    {
        get
        {
            if (mChooseItemsController == null)
            {
                mChooseItemsController = GetComponentInParent<ChooseItemsController>();
            }
            return mChooseItemsController;
        }
    }

    public void init(ChooseConfigModel ccm)
    {
        this.ccm = ccm;
        label_des.text = ccm.Description;
    }

    void OnClick()
    {
        useChoose();
    }

    public void useChoose()
    {
        // chooseCircle and chooseId are read from the controller at click time, so they reflect
        // the latest showAndInitChooseItems call.
        MChooseItemsController.hideChoosePanel();
        MSGSend.sendMSGReqUseChoose(ccm.Id, MChooseItemsController.chooseCircle, MChooseItemsController.chooseId);
    }
}
