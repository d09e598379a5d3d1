/*
 * Displays the selected server's id and name and holds its ServerConfigModel, which the login code
 * connects to. Clicking it opens the server list panel.
 */
using UnityEngine;
public class ShowServerItem : MonoBehaviour
{
    public UILabel label_index;
    public UILabel label_serverName;

    public ServerItemsController serverItemsController;

    public ServerConfigModel serverConfigModel;


    public void init(ServerConfigModel serverConfigModel)
    {
        this.serverConfigModel = serverConfigModel;
        label_index.text = serverConfigModel.Id;
        label_serverName.text = serverConfigModel.Name;
    }

    void OnClick()
    {
        serverItemsController.showServerPanel();
    }
}
