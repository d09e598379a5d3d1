/*
 * Shows a server's Id and Name in two labels and keeps its ServerConfigModel; clicking the item
 * does nothing.
 */
using UnityEngine;
public class NewShowServerItem : MonoBehaviour
{
    public UILabel label_index;
    public UILabel label_serverName;

    public ServerConfigModel serverConfigModel;

    public void init(ServerConfigModel serverConfigModel)
    {
        this.serverConfigModel = serverConfigModel;
        label_index.text = serverConfigModel.Id;
        label_serverName.text = serverConfigModel.Name;
    }

    void OnClick()
    {
    }
}
