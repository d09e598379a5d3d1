/*
 * Registers one builder per scene name with PlayerLoop, and every builder goes through scene().
 * scene() makes an inactive root and a GenerateGlobal object that is handed a newly built Global
 * prefab. The builder then adds its components through a Wire, and only after that is the root
 * switched on. Register has to run first: it stores the runner that scene() writes to, and it
 * calls the partial registration steps that other parts of this class may supply. plainRoleShow is
 * a helper that strips a role display down to a plain list of the configured roles.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// One builder a scene: the objects the scene holds, with the fields the scene sets.
    /// </summary>
    public static partial class Scenes
    {
        public const string Warning = "warning";
        public const string Login = "login";

        /// <summary>
        /// Set only by Register. scene() reads runner.Out, so a builder that runs before Register
        /// throws NullReferenceException.
        /// </summary>
        private static Runner runner;

        public static void Register(Runner r)
        {
            runner = r;
            PlayerLoop.RegisterScene(Warning, buildWarning);
            PlayerLoop.RegisterScene(Flag.WelcomeSceneName, buildWelcome);
            PlayerLoop.RegisterScene(Flag.LoadingSceneName, buildLoading);
            PlayerLoop.RegisterScene(Login, buildLogin);
            registerAssets();
            registerChooseRole();
            registerHall();
            registerMaps();
        }

        /// <summary>
        /// A partial void method that no part of the class implements is removed together with
        /// every call to it, so each of these registration steps is optional.
        /// </summary>
        static partial void registerChooseRole();
        static partial void registerHall();
        static partial void registerMaps();

        // Panels that later parts add to a scene built by another file: the hall's shop and
        // wardrobe, its friends and chat, its tutorial, and the map scene's settings.
        static partial void hallShop(Wire wire, GameObject uiRoot);
        static partial void hallFriends(Wire wire, GameObject uiRoot);
        static partial void hallTutorial(Wire wire, GameObject uiRoot);
        static partial void mapSettings(Wire wire, GameObject uiRoot);

        /// <summary>Builds a scene under a root that wakes once every field is set.</summary>
        private static void scene(string rootName, Action<Wire, GameObject> build)
        {
            runner.Out.WriteLine("scene: " + Application.loadedLevelName);
            Wire wire = new Wire();
            GameObject root = new GameObject(rootName);
            // Unity holds back Awake and OnEnable for components on an inactive object. What the
            // builder adds and sets under the root therefore wakes only at the final
            // SetActive(true), after its fields are assigned.
            root.SetActive(false);
            GameObject generator = new GameObject("GenerateGlobal");
            // The generator is kept asleep the same way until its globalPrefab is assigned. It has
            // no parent, so it wakes before the builder runs, not together with the root.
            generator.SetActive(false);
            wire.Attach<GenerateGlobal>(generator).globalPrefab = globalPrefab(new Wire());
            generator.SetActive(true);
            build(wire, root);
            root.SetActive(true);
        }

        /// <summary>The persistent Global object (src/GenerateGlobal.cs instantiates it).</summary>
        private static GameObject globalPrefab(Wire wire)
        {
            GameObject global = wire.Prefab("Global");
            global.tag = Tags.globalName;
            global.AddComponent<AudioSource>();
            wire.Attach<NetManager>(global);
            wire.Attach<ThreadEventQueueUtils>(global);
            wire.Attach<AudioManager>(global);
            MsgboxUtils box = wire.Add<MsgboxUtils>(global, "msgBox");
            box.gameObject.AddComponent<UIPanel>();
            Wire.OnClick(wire.Add<UIButton>(box.gameObject, "btn_confirm"), box, "confirm");
            Wire.OnClick(wire.Add<UIButton>(box.gameObject, "btn_cancel"), box, "cancel");
            box.gameObject.SetActive(false);
            wire.Attach<GlobalController>(global);
            MyUIToolTip tip = wire.Attach<MyUIToolTip>(global);
            // The title and background move under the tip panel, so hiding the panel next also
            // hides them.
            tip.label_title.transform.parent = tip.tipPanel.transform;
            tip.background.transform.parent = tip.tipPanel.transform;
            tip.tipPanel.gameObject.SetActive(false);
            return global;
        }

        private static void buildWarning()
        {
            scene("UI Root", (wire, root) => wire.Add<GameWaringToWelcome>(root, "warning"));
        }

        private static void buildWelcome()
        {
            scene("UI Root", (wire, root) =>
            {
                WelcomeController welcome = wire.Add<WelcomeController>(root, "welcome");
                welcome.welcomeLoadingController.loadingName = Login;
                welcome.welcomeLoadingController.loading.gameObject.SetActive(false);
                wire.Add<StartPlayBg>(root, "bgm");
            });
        }

        private static void buildLoading()
        {
            scene("UI Root", (wire, root) =>
            {
                GameObject loading = new GameObject("loading");
                // Parented under the still-inactive root, so Loading and LoadingController wake
                // only when scene() activates the root.
                loading.transform.parent = root.transform;
                wire.Attach<Loading>(loading);
                wire.Attach<LoadingController>(loading);
            });
        }

        /// <summary>
        /// A role figure without the prefab's figure and detail view, showing one role at a time:
        /// the roles of role.xml at their scale, the idle clip, no spinner.
        /// </summary>
        private static void plainRoleShow(ref GameObject currentRole, MyGenerateRole generator, RoleRotateController rotate, RoleContainer container, NGUIAniController loading)
        {
            // The shown role and the generator's character are destroyed immediately and their
            // references cleared, so nothing later reaches a destroyed object.
            Object.DestroyImmediate(currentRole);
            currentRole = null;
            Object.DestroyImmediate(generator.character);
            generator.character = null;
            generator.mobjUtils.dirName = "assetbundles";
            // rotate must still hold its detail controller; a null one throws
            // NullReferenceException here.
            Object.DestroyImmediate(rotate.showDetailController.gameObject);
            rotate.showDetailController = null;
            rotate.useClick = false;
            container.animatorController = new RuntimeAnimatorController(new AnimationClip { name = "idle" });
            // Appended, not replaced: one role ID and one unit scale per configured role. The two
            // lists stay index-aligned only if they were aligned before this call.
            foreach (RoleConfigModel role in Utils.roleConfigs.RoleConfigModels)
            {
                container.ls_roles.Add(role.RoleID);
                container.vectScale.Add(Vector3.one);
            }
            loading.gameObject.SetActive(false);
        }
    }
}
