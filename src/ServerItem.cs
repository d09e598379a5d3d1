/*
 * One row in the server list. It shows a server's id and name, plus a sprite for its load
 * (maintenance, fluent or busy) worked out from CurrentNum against MaxNum. Clicking the row makes
 * it the current server in ServerItemsController and closes the list.
 */
using UnityEngine;
public class ServerItem : MonoBehaviour
{
    public string spritename_fluent;
    public string spritename_busy;
    public string spritename_maintain;

    public UILabel label_index;
    public UILabel label_serverName;
    public UISprite sprite_busyState;

    private ServerConfigModel serverConfigModel;

    private ServerItemsController mserverItemsController;
    public ServerItemsController MserverItemsController
    {
        get
        {
            if (mserverItemsController == null)
            {
                // Found lazily on the NGUI root of the label, so the row must sit under the object
                // that carries ServerItemsController.
                mserverItemsController = label_index.root.GetComponent<ServerItemsController>();
            }
            return mserverItemsController;
        }
    }

	public void init(ServerConfigModel serverConfigModel)
    {
        this.serverConfigModel = serverConfigModel;
        label_index.text = serverConfigModel.Id;
        label_serverName.text = serverConfigModel.Name;
        initBusyState();
    }

    public void initBusyState()
    {
        // A negative CurrentNum means maintenance, up to 80% of MaxNum is fluent, and anything
        // above is busy. For example, with MaxNum 100, a count of 80 is fluent and 81 is busy.
        if (serverConfigModel.CurrentNum < 0)//维护
        {
            sprite_busyState.spriteName = spritename_maintain;
        }
        else if (serverConfigModel.CurrentNum >= 0 && serverConfigModel.CurrentNum <= serverConfigModel.MaxNum * 0.8)//流畅
        {
            sprite_busyState.spriteName = spritename_fluent;
        }
        else if (serverConfigModel.CurrentNum > serverConfigModel.MaxNum * 0.8)//繁忙
        {
            sprite_busyState.spriteName = spritename_busy;
        }
    }

    public void initBusyState(int currentNum)
    {
        // Stores the count reported by the server on the model, then redraws the sprite.
        serverConfigModel.CurrentNum = currentNum;
        initBusyState();
    }

    void OnClick()
    {
        MserverItemsController.initCurServer(serverConfigModel);
        MserverItemsController.hideServerPanel();
    }
}
