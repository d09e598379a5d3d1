/*
 * A selectable game-mode button. Clicking it asks the parent GameModelItemsController to make it
 * current. That controller then flips IsSelect, which swaps the button sprite and refreshes the
 * mode description label.
 */
using UnityEngine;

public class GameModelItem : MonoBehaviour {

    public UIButton btn_model;
    public UILabel label_modedes;
    public string activePicName;
    public string deactivePicName;
    public Room.GameMode gameMode;

    private bool isSelect = false;
    /// <summary>
    /// Setting swaps the normal sprite between the active and inactive names and rewrites the
    /// description from gameMode, whether the item is being selected or deselected.
    /// </summary>
    public bool IsSelect
    {
        get
        {
            return isSelect;
        }
        set
        {
            isSelect = value;
            this.btn_model.normalSprite = !isSelect ? deactivePicName : activePicName;
            this.initDes();
        }
    }

    private GameModelItemsController mGameModelItemsController;
    /// <summary>
    /// Looked up once by searching up the hierarchy, then cached.
    /// </summary>
    public GameModelItemsController MGameModelItemsController
    {
        get
        {
            if (mGameModelItemsController == null)
            {
                mGameModelItemsController = this.gameObject.GetComponentInParent<GameModelItemsController>();
            }
            return mGameModelItemsController;
        }
    }

	void OnClick()
    {
        this.setCurrentItem();
    }

    public void setCurrentItem()
    {
        this.MGameModelItemsController.CurrentItem = this;
    }

    private void initDes()
    {
        label_modedes.text = Utils.getFormatDesByMode(gameMode);
    }
}
