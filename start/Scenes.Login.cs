using System;
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The login scene: the server picker on the UIRoot (ServerItem finds it there), then the old
        /// LoginController on its login panel and RegistController on its regist panel, or NewLoginController.
        /// </summary>
        private static void buildLogin()
        {
            scene("UI Root", (wire, root) =>
            {
                root.AddComponent<UIRoot>();
                // made first, so that the controller's curServerItem links to it, not to the item prefab
                wire.Add<ServerItem>(root, "curServerItem");
                ServerItemsController servers = wire.Attach<ServerItemsController>(root);
                loginServerList(servers);
                if (runner.NewSet)
                {
                    NewLoginController login = wire.Add<NewLoginController>(root, "login");
                    Wire.OnClick(login.btn_login, login, "login");
                    return;
                }
                UIPanel loginPanel = wire.Add<UIPanel>(root, "loginPanel");
                UIPanel registPanel = wire.Add<UIPanel>(root, "registPanel");
                RegistController regist = null;
                LoginController old = loginLinked<LoginController>(wire, loginPanel.gameObject, c =>
                {
                    c.loginPanel = loginPanel;
                    c.registPanel = registPanel;
                    regist = loginLinked<RegistController>(wire, registPanel.gameObject, r =>
                    {
                        r.panel_login = loginPanel;
                        r.panel_regist = registPanel;
                        r.loginController = c;
                    });
                    c.registController = regist;
                    c.btn_regLogin = regist.btn_login;
                    c.btn_regReg = regist.btn_regist;
                    c.btn_regQuickReg = regist.btn_quiceRegist;
                });
                regist.input_confirmPassword.transform.parent = regist.confirmPassword.transform;
                Wire.OnClick(old.btn_login, old, "login");
                Wire.OnClick(loginButton(loginPanel.gameObject, "btn_changeAccount"), old, "showRegistPanel");
                Wire.OnClick(regist.btn_regist, regist, "regist");
                Wire.OnClick(regist.btn_quiceRegist, regist, "quickRegist");
                Wire.OnClick(regist.btn_login, regist, "login");
                Wire.OnClick(loginButton(registPanel.gameObject, "btn_close"), regist, "hideRegist");
                registPanel.gameObject.SetActive(false);
            });
        }

        /// <summary>The server list in its panel, the current server above it, hidden until the current server is clicked.</summary>
        private static void loginServerList(ServerItemsController servers)
        {
            servers.scrollview.transform.parent = servers.panel_server.transform;
            servers.grid.transform.parent = servers.scrollview.transform;
            servers.curServerItem.transform.parent = servers.panel_server.transform;
            servers.serverItemPrefab.name = "serverItem";
            foreach (ServerItem item in new[] { servers.serverItemPrefab, servers.curServerItem })
            {
                item.spritename_fluent = "server_fluent";
                item.spritename_busy = "server_busy";
                item.spritename_maintain = "server_maintain";
            }
            Wire.OnClick(loginButton(servers.panel_server.gameObject, "btn_close"), servers, "hideServerPanel");
            servers.panel_server.gameObject.SetActive(false);
        }

        /// <summary>Component T on go, the fields the scene links set first, the rest filled by the wire.</summary>
        private static T loginLinked<T>(Wire wire, GameObject go, Action<T> links) where T : Component
        {
            T c = go.AddComponent<T>();
            links(c);
            wire.Fill(c);
            return c;
        }

        private static UIButton loginButton(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<UIButton>();
        }
    }
}
