using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>The login scene: the old LoginController and RegistController, or NewLoginController.</summary>
        private static void buildLogin()
        {
            scene("UI Root", (wire, root) =>
            {
                if (runner.NewSet)
                {
                    NewLoginController login = wire.Add<NewLoginController>(root, "login");
                    Wire.OnClick(login.btn_login, login, "login");
                    serverList(login.serverItemsController);
                    return;
                }
                LoginController old = wire.Add<LoginController>(root, "login");
                RegistController regist = old.registController;
                regist.panel_login = old.loginPanel;
                regist.panel_regist = old.registPanel;
                Wire.OnClick(old.btn_login, old, "login");
                Wire.OnClick(old.btn_regLogin, regist, "login");
                Wire.OnClick(old.btn_regReg, regist, "regist");
                Wire.OnClick(old.btn_regQuickReg, regist, "quickRegist");
                Wire.OnClick(regist.btn_regist, regist, "regist");
                Wire.OnClick(regist.btn_quiceRegist, regist, "quickRegist");
                Wire.OnClick(regist.btn_login, regist, "login");
                old.registPanel.gameObject.SetActive(false);
                serverList(old.serverItemsController);
            });
        }

        private static void serverList(ServerItemsController servers)
        {
            servers.panel_server.gameObject.SetActive(false);
            servers.curServerItem.gameObject.SetActive(false);
        }
    }
}
