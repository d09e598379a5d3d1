using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// The hall's tutorial, the map's tutorial and settings, and the music of both scenes.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Each sound bundle of the game's data (a scene's music, a role's voice) holds a blank clip named after it.</summary>
        private static void registerSounds()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Program.findRoot(), "data", "StreamingAssets", "resources", "sounds"), "*.assetbundle"))
            {
                string key = File.ReadAllText(file).Trim();
                PlayerLoop.RegisterResource("bundle/" + key, () => AudioClip.Create(key, 44100, 1, 44100, false));
            }
        }

        /// <summary>
        /// The hall's music (its own bundle in place of the menus' music), and in the old set the
        /// tutorial over the hall's panels with the role detail panel that its second step opens.
        /// </summary>
        static partial void hallTutorial(Wire wire, GameObject uiRoot)
        {
            sceneMusic(wire, uiRoot);
            HallController hall = wire.Find<HallController>();
            if (hall == null)
            {
                return;
            }
            PreviewController preview = hall.playerInfoItem.Pc;
            ShowDetailController detail = hallPart<ShowDetailController>(wire, uiRoot, "showDetail", c =>
            {
                c.detailPanel = wire.Add<UIPanel>(c.gameObject, "detailPanel");
                c.growingAlpha = c.detailPanel.gameObject.AddComponent<GrowingAlpha>();
                c.roleContainer = hallContainer(c.detailPanel.gameObject);
                c.roleRotateController = hallRotate(c.detailPanel.gameObject);
                c.roleRotateController.showDetailController = c;
            });
            hallNoFigure(ref detail.curRole);
            detail.roleRotateController.gameObject.SetActive(false);
            preview.roleRotateController.showDetailController = detail;

            MapItemsController maps = wire.Find<MapItemsController>();
            ShopController shop = wire.Find<ShopController>();
            Tutorial tutorial = hallPart<Tutorial>(wire, uiRoot, "tutorial", c =>
            {
                c.rrc = preview.roleRotateController;
                c.widget_pii = widget(hall.playerInfoItem.gameObject);
                c.sdc = detail;
                c.detialInfoTrigger = detail.roleRotateController.transform;
                c.widget_roomList = widget(wire.Find<RoomController>().gameObject);
                c.roomPanel = hall.roomPanel;
                c.widget_createSingle = widget(hall.roomPanel.transform.Find("btn_single").gameObject);
                c.widget_rchoosemap = widget(maps.btn_right.gameObject);
                c.widget_lchoosemap = widget(maps.btn_left.gameObject);
                c.widget_surmode = widget(wire.Find<GameModelItemsController>().lsGameModelItem.First(item => item.gameMode == Room.GameMode.survival).gameObject);
                c.widget_createRoom = widget(hall.btn_createRoom.gameObject);
                c.widget_beginGame = widget(wire.Find<PlayerItemsController>().btn_beginPrepare.gameObject);
                c.widget_dress = widget(shop.functionPanel.transform.Find("btn_wardrobe").gameObject);
                c.dress_grid = wire.Find<ContentController>().dressPackage.grid;
            });
            // the create panel's name field starts with a name, as the tutorial types none
            RoomNamePassController namePass = wire.Find<RoomNamePassController>();
            if (string.IsNullOrEmpty(namePass.input_roomName.value))
            {
                namePass.input_roomName.value = "欢乐房间";
            }
            tutorialPanels(tutorial.panel1, tutorial.panel2, tutorial.panel3, tutorial.texture_shadow, tutorial.trigger_shadow, tutorial.sprtie_border, tutorial.sprite_arrows, tutorial.sprtie_des, tutorial.label_des, tutorial.trigger_border);
            wire.Add<HallTurorialController>(uiRoot, "hallTutorial");
        }

        /// <summary>
        /// The map's music, its settings drawer (sound, view, zoom), the card cooldown button, the
        /// game quality and the game tutorial, which wakes only in a tutorial match.
        /// </summary>
        static partial void mapSettings(Wire wire, GameObject uiRoot)
        {
            // the scores' music player (NewScoreItemController.gsa) is the scene's, out of the hidden scores panel
            GenSceneAudio music = wire.Find<GenSceneAudio>();
            if (music == null)
            {
                sceneMusic(wire, uiRoot);
            }
            else
            {
                music.transform.parent = uiRoot.transform;
                wire.Attach<StopBgPlayScene>(music.gameObject);
            }
            wire.Add<SetGameQual>(uiRoot, "gameQual");

            GameInfoController info = wire.Find<GameInfoController>();
            SetttingController setting = hallPart<SetttingController>(wire, uiRoot, "setting", c =>
            {
                c.settingContainer = wire.Add<UISprite>(c.gameObject, "settingContainer");
                c.tp = c.settingContainer.gameObject.AddComponent<TweenPosition>();
                c.tp.from = new Vector3(500, 300, 0);
                c.tp.to = new Vector3(500, 100, 0);
                c.tp.duration = 0.3f;
                c.tp.enabled = false;
                c.settingContainer.transform.localPosition = c.tp.from;
            });
            GameObject drawer = setting.settingContainer.gameObject;
            Wire.OnClick(info.btn_setting, setting, "operateSetting");
            UIButton sound = wire.Add<UIButton>(drawer, "btn_sound");
            Wire.OnClick(sound, info, "operateSound");
            info.spriteSound.transform.parent = sound.transform;
            info.spriteSound.spriteName = "mute";
            info.spriteSound.gameObject.SetActive(false);
            ViewController view = hallPart<ViewController>(wire, drawer, "view", c =>
            {
                c.btn_changeViewState = wire.Add<UIButton>(c.gameObject, "btn_changeViewState");
                c.btn_changeViewState.tweenTarget = wire.Add<UISprite>(c.btn_changeViewState.gameObject, "sprite_view").gameObject;
            });
            Wire.OnClick(view.btn_changeViewState, view, "changeViewState");
            Wire.OnClick(wire.Add<UIButton>(drawer, "btn_zoomIn"), info, "zoom");
            info.tp.enabled = false;
            foreach (GamePlayerInfoItem item in info.ls_players)
            {
                item.sprite_trusteeship.spriteName = "trusteeship";
            }

            ChangeCardController changeCard = wire.Add<ChangeCardController>(uiRoot, "changeCard");
            changeCard.label_num.transform.parent = changeCard.btn_changeCard.transform;
            changeCard.label_num.text = "换牌";
            Wire.OnClick(changeCard.btn_changeCard, changeCard, "changeCard");

            GameTurorial tutorial = hallPart<GameTurorial>(wire, uiRoot, "gameTutorial", c =>
            {
                c.mshowNum = uiRoot.GetComponentsInChildren<ShowNum>(true).First(item => item.num == 4);
                c.label_showGameState = wire.Find<UIManager>().label_state;
                c.propcontainer_widget = widget(wire.Find<MyPropItemsController>().gameObject);
            });
            // a prop card of the hand and a number of the number panel are widgets the tutorial frames
            widget(wire.Find<MyPropItemsController>().myPropItemPrefab.gameObject);
            widget(tutorial.mshowNum.gameObject);
            tutorial.tipscrollview_widget.gameObject.SetActive(false);
            tutorial.scrollview_widget.gameObject.SetActive(false);
            tutorialPanels(tutorial.panel1, tutorial.panel2, tutorial.panel3, tutorial.texture_shadow, tutorial.trigger_shadow, tutorial.sprtie_border, tutorial.sprite_arrows, tutorial.sprtie_des, tutorial.label_des, tutorial.trigger_border);
        }

        /// <summary>
        /// A tutorial's layers, hidden until it shows: the shadow that takes a tap anywhere under
        /// panel1, the targets moved to panel2, the border, arrow and text with the border's trigger
        /// under panel3.
        /// </summary>
        private static void tutorialPanels(UIPanel panel1, UIPanel panel2, UIPanel panel3, UITexture shadow, UIEventTrigger shadowTrigger, UISprite border, Transform arrows, Transform des, UILabel label, UIEventTrigger borderTrigger)
        {
            foreach (Component c in new Component[] { shadow, shadowTrigger })
            {
                c.transform.parent = panel1.transform;
                c.gameObject.AddComponent<BoxCollider>();
            }
            foreach (Component c in new Component[] { border, arrows, des, borderTrigger })
            {
                c.transform.parent = panel3.transform;
            }
            label.transform.parent = des;
            borderTrigger.gameObject.AddComponent<UIWidget>();
            borderTrigger.gameObject.AddComponent<BoxCollider>();
            foreach (UIPanel panel in new[] { panel1, panel2, panel3 })
            {
                panel.gameObject.SetActive(false);
            }
        }

        /// <summary>A scene's own music: it stops the menus' music and plays the scene's bundle (sounds/&lt;scene&gt;).</summary>
        private static void sceneMusic(Wire wire, GameObject parent)
        {
            GameObject go = new GameObject("sceneAudio");
            go.transform.parent = parent.transform;
            wire.Attach<GenSceneAudio>(go);
            wire.Attach<StopBgPlayScene>(go);
        }

        private static UIWidget widget(GameObject go)
        {
            UIWidget w = go.GetComponent<UIWidget>();
            return w != null ? w : go.AddComponent<UIWidget>();
        }
    }
}
