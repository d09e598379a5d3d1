/*
 * Builds the choose-role scene and registers it under its scene name. The UI root first gets the
 * role preview, then one of two control sets chosen by runner.NewSet. Wire.Add creates each
 * controller as a named child and fills its empty fields. Fields set before Wire.Fill, or
 * afterwards, override what the wire would link. The channel list's item prefab is set up as the
 * template for its channel rows.
 */
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        static partial void registerChooseRole()
        {
            // The builder itself is registered, not its result, so the scene's objects are made
            // only when the builder is called.
            PlayerLoop.RegisterScene(Flag.chooseRoleSceneName, buildChooseRole);
        }

        /// <summary>
        /// The choose-role scene: the role preview, then the old RoleChannelController with its role
        /// panel (ChooseRoleController, a RoleItem a role, ChangeNameController) and channel panel
        /// (ChannelItemsController), or NewChooseRoleController with NewChangeNameController.
        /// </summary>
        private static void buildChooseRole()
        {
            scene("UI Root", (wire, root) =>
            {
                root.AddComponent<UIRoot>();
                RoleShowController show = chooseRoleShow(wire, root);
                if (runner.NewSet)
                {
                    NewChooseRoleController choose = wire.Add<NewChooseRoleController>(root, "chooseRole");
                    Wire.OnClick(choose.btn_enterhall, choose, "enterHall");
                    // input_name is set before Fill, so Fill sees it non-null and links the
                    // chooser's own field instead of making a new child.
                    NewChangeNameController newName = loginLinked<NewChangeNameController>(wire, choose.input_changeName.gameObject, c => c.input_name = choose.input_changeName);
                    Wire.OnClick(loginButton(choose.input_changeName.gameObject, "btn_random"), newName, "randomName");
                    // The next and previous buttons are new children of the preview, and their
                    // clicks go to the preview controller.
                    Wire.OnClick(loginButton(show.gameObject, "btn_next"), show, "showNextRole");
                    Wire.OnClick(loginButton(show.gameObject, "btn_pre"), show, "showPreRole");
                    // Returning here keeps the old set's panels out of the new set's scene.
                    return;
                }
                RoleChannelController roleChannel = wire.Add<RoleChannelController>(root, "roleChannel");
                Wire.OnClick(roleChannel.btn_chooseRole, roleChannel, "changeRole");
                ChooseRoleController chooseRole = wire.Add<ChooseRoleController>(roleChannel.chooseRolePanel.gameObject, "chooseRole");
                foreach (RoleConfigModel role in Utils.roleConfigs.RoleConfigModels)
                {
                    // Each role of the config gets a child named after its RoleID, so the names
                    // must be distinct for the wire's name-based children to stay apart.
                    RoleItem item = wire.Add<RoleItem>(chooseRole.gameObject, role.RoleID);
                    item.id = role.RoleID;
                    item.isMale = role.RoleID == "boy";
                    item.activePhotoName = role.Pic;
                    // A grey picture name is the active one plus a suffix: for example, a Pic of
                    // "a" gives "a_grey".
                    item.deactivePhotoName = role.Pic + "_grey";
                    item.sprite_gou.spriteName = "tick";
                    item.sprite_gou.gameObject.SetActive(false);
                    chooseRole.ls_roles.Add(item);
                }
                // The name controller gets the chooser's create button before Fill, so both share
                // one button; the next line routes its click to createRole.
                ChangeNameController changeName = loginLinked<ChangeNameController>(wire, chooseRole.sprite_name.gameObject, c => c.btn_createRole = chooseRole.btn_createRole);
                Wire.OnClick(chooseRole.btn_createRole, changeName, "createRole");
                Wire.OnClick(loginButton(chooseRole.sprite_name.gameObject, "btn_random"), changeName, "randomName");
                ChannelItemsController channels = wire.Add<ChannelItemsController>(roleChannel.chooseChannelPanel.gameObject, "channels");
                // AddComponent bypasses the wire, so this scroll view is neither filled nor found
                // by Find.
                channels.gameObject.AddComponent<UIScrollView>();
                // The field name holds "prefab", so Fill made this item under the wire's inactive
                // prefabs object. It is configured here as the template for channel rows.
                chooseRoleChannel(channels.prefab);
            });
        }

        /// <summary>
        /// The role preview with loaders and a container of its own (the wire would link the Global
        /// prefab's loaders and the detail view's container; the detail view is not in this scene): a
        /// scale for each role of role.xml, the loading spinner and texts.
        /// </summary>
        private static RoleShowController chooseRoleShow(Wire wire, GameObject root)
        {
            RoleShowController show = wire.Add<RoleShowController>(root, "roleShow");
            // Fill would reuse any already built component of the same project type, so these
            // three are replaced with fresh children of the preview.
            show.myGenerateRole = wire.Add<MyGenerateRole>(show.gameObject, "myGenerateRole");
            show.soundUtils = wire.Add<SoundUtils>(show.gameObject, "soundUtils");
            show.roleContainer = wire.Add<RoleContainer>(show.gameObject, "roleContainer");
            plainRoleShow(ref show.currentRole, show.myGenerateRole, show.roleRotateController, show.roleContainer, show.loading);
            return show;
        }

        /// <summary>A channel: its number, name and six load stars.</summary>
        private static void chooseRoleChannel(ChannelItem channel)
        {
            channel.name = "channel";
            channel.busyBgName = "channel_busy";
            channel.idleBgName = "channel_idle";
            channel.brightStarName = "star_bright";
            channel.darkStarName = "star_dark";
            // Counting from 1 to 6 gives the children star1 through star6.
            for (int i = 1; i <= 6; i++)
            {
                GameObject star = new GameObject("star" + i);
                // Parented under the channel item, the stars are copied along with it when it is
                // instantiated.
                star.transform.parent = channel.transform;
                channel.ls_stars.Add(star.AddComponent<UISprite>());
            }
        }
    }
}
