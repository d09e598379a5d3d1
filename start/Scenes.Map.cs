/*
 * Registers one playable scene for each map listed in the map config file, plus the prefabs and
 * clips those scenes load at run time. Each scene is built lazily by buildMap, which creates the
 * cameras, the board's Way graph from MatchBoard, and a UI tree with the GameManager. The
 * GameManager's controllers, reached through its fields, are then laid out by the map* helpers.
 * registerMapAssets registers factories under the resource paths the match asks for. It also
 * registers one clip per motion file on disk. The expression menu and the expression resources
 * share expressionCount, so ids 1 to 4 line up on both sides.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        // the motions the map's roles play (their bundle names' categories)
        private static readonly string[] mapMotions = { "walk", "idle", "beAttacked", "beHelped", "fail", "victory", "onBadBlock", "onGoodBlock", "stun", "usepropmyself", "usepropother" };
        /// <summary>
        /// Used both for the menu's Expression ids and for the exp_&lt;id&gt; resources, so every
        /// menu entry has a matching resource.
        /// </summary>
        private const int expressionCount = 4;

        /// <summary>One map scene a map of map.xml, named after its Pic_Name.</summary>
        static partial void registerMaps()
        {
            // Resolved from the program root; the config file's location within resources comes
            // from Flag.mapConfigPath.
            string path = Path.Combine(Program.findRoot(), "data", "StreamingAssets", "resources", Flag.mapConfigPath);
            // One scene per entry; each is keyed by the entry's Pic_Name.
            foreach (MapConfigModel map in new XmlSerializerUtils<MapConfigs>().Deserialize(path).MapConfigModel)
            {
                // The lambda below captures this local, so each registered scene builds its own
                // entry and not the last one of the loop.
                MapConfigModel config = map;
                PlayerLoop.RegisterScene(map.Pic_Name, () => buildMap(config));
            }
            // Runs once, after every map is registered, since all maps share the same resources.
            registerMapAssets();
        }

        /// <summary>
        /// A map scene: the main camera over a plain board (the WayContainer's tiles as MatchBoard
        /// lays them out), the UI root with its camera, and under it the GameManager with the
        /// panels of the match.
        /// </summary>
        private static void buildMap(MapConfigModel map)
        {
            // Everything below is built under root; wire is used to attach the components whose
            // fields the code reads afterwards.
            scene("Map", (wire, root) =>
            {
                mapCamera(root);
                // The board is built before the UI, so the WayContainer exists by the time the
                // GameManager comes up.
                mapBoard(root, MatchBoard.of(map));
                GameObject uiRoot = new GameObject("UI Root");
                uiRoot.transform.parent = root.transform;
                uiRoot.tag = Tags.UIRootName;
                uiRoot.layer = LayerMask.NameToLayer("UI");
                uiRoot.AddComponent<UIRoot>();
                GameObject uiCamera = new GameObject("UICamera");
                uiCamera.transform.parent = uiRoot.transform;
                uiCamera.tag = Tags.uiCameraName;
                Camera camera = uiCamera.AddComponent<Camera>();
                camera.orthographic = true;
                camera.orthographicSize = 1;
                // The UI camera renders only the UI layer, and the main camera renders everything
                // but it (see mapCamera), so each object is drawn by exactly one camera.
                camera.cullingMask = 1 << LayerMask.NameToLayer("UI");
                uiCamera.AddComponent<UICamera>();
                // Expression.MExpressionController looks for it above the GameManager
                ExpressionController expressions = wire.Attach<ExpressionController>(uiRoot);
                GameObject go = new GameObject("GameManager");
                go.transform.parent = uiRoot.transform;
                go.tag = Tags.gameManagerName;
                // The steps below read gm's controllers (gameInfoController,
                // scratchCardController, scoreController, uiManager and so on), so these must be
                // populated by the time Attach returns.
                GameManager gm = wire.Attach<GameManager>(go);
                go.AddComponent<RoleNames>();
                // One empty clip per entry of mapMotions, eleven in all, each named after its
                // motion.
                gm.animatorController = new RuntimeAnimatorController(System.Array.ConvertAll(mapMotions, item => new AnimationClip { name = item }));
                gm.timerUtils = wire.Add<TimerUtils>(go, "timerUtils");
                gm.petUtils = wire.Add<ObjUtils>(go, "petUtils");
                // The two ObjUtils instances differ only in the directory they load from: pets for
                // pets, assetbundles for animated elements.
                gm.petUtils.dirName = "pets";
                gm.aniElementUtils = wire.Add<ObjUtils>(go, "aniElementUtils");
                gm.aniElementUtils.dirName = "assetbundles";
                mapInfo(wire, gm.gameInfoController, go);
                mapCards(gm.scratchCardController);
                mapProps(gm.myPropItemsController);
                mapChooses(gm.chooseItemsController);
                mapScores(wire, gm.scoreController);
                mapShowNums(wire, go);
                mapExpressions(expressions);
                // The order cards start hidden; the ScratchCardController's four card places are
                // built in mapCards.
                gm.uiManager.orderCardsController.gameObject.SetActive(false);
                wire.Add<GenScenePrefab>(root, "genScenePrefab");
                // Settings come last and sit on uiRoot, beside the GameManager rather than under
                // it.
                mapSettings(wire, uiRoot);
            });
        }

        /// <summary>The main camera looks straight down on the board (screen up is +z).</summary>
        private static void mapCamera(GameObject root)
        {
            GameObject go = new GameObject("Main Camera");
            go.transform.parent = root.transform;
            go.tag = "MainCamera";
            // Placed 20 units above the board and turned 90 degrees about x, so it looks down the
            // -y axis.
            go.transform.position = new Vector3(0, 20, 0);
            go.transform.rotation = Quaternion.Euler(90, 0, 0);
            Camera camera = go.AddComponent<Camera>();
            camera.orthographic = true;
            // Every layer except UI, the complement of the UI camera's mask.
            camera.cullingMask = ~(1 << LayerMask.NameToLayer("UI"));
            // the closest zoom shows a few tiles; the rest of the bounds come from NewCameraController.initCamera
            go.AddComponent<MyTouchCamera>().minOrthSize = 1;
            // Zero offset, because the camera sits directly above its target rather than tilted
            // behind it.
            go.AddComponent<NewCameraController>().offsetZ = 0;
        }

        /// <summary>The WayContainer: one Way a tile (layer "way", a collider for the road props), its doubling spheres.</summary>
        private static void mapBoard(GameObject root, MatchBoard board)
        {
            GameObject go = new GameObject("WayContainer");
            go.transform.parent = root.transform;
            go.tag = Tags.wayContainerName;
            WayContainer container = go.AddComponent<WayContainer>();
            // Each tile's Way is kept by tile so that the second pass can turn tile neighbours
            // into Way neighbours.
            Dictionary<MatchBoard.Tile, Way> dic_ways = new Dictionary<MatchBoard.Tile, Way>();
            foreach (MatchBoard.Tile tile in board.ls_tiles)
            {
                GameObject wayObj = new GameObject("way" + tile.id);
                wayObj.transform.parent = go.transform;
                wayObj.transform.position = new Vector3(tile.x, 0, tile.z);
                wayObj.layer = LayerMask.NameToLayer("way");
                // A thin 0.9 by 0.9 box in the way layer, so raycasts on that layer hit the tile.
                wayObj.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.1f, 0.9f);
                Way way = wayObj.AddComponent<Way>();
                way.wayId = tile.id;
                way.isBegin = tile.isBegin;
                way.isEnd = tile.isEnd;
                way.playerIndex = tile.playerIndex;
                dic_ways[tile] = way;
                // A tile marked as a time sphere gets a TimeSphere child at the tile's own
                // position that points back at its Way.
                if (tile.isTimeSphere)
                {
                    GameObject sphere = new GameObject("timeSphere");
                    sphere.transform.parent = wayObj.transform;
                    sphere.transform.localPosition = Vector3.zero;
                    sphere.AddComponent<TimeSphere>().ownerWay = way;
                }
            }
            // Linking runs in a second pass because a tile may refer to a tile that comes later in
            // ls_tiles; a neighbour missing from ls_tiles makes dic_ways throw
            // KeyNotFoundException.
            foreach (MatchBoard.Tile tile in board.ls_tiles)
            {
                dic_ways[tile].ls_nextWays = tile.ls_next.ConvertAll(item => dic_ways[item]);
                dic_ways[tile].ls_previewWays = tile.ls_previous.ConvertAll(item => dic_ways[item]);
            }
            // One slot per seat; a seat with no entry in dic_begins leaves its begin way null.
            Way[] begins = { null, null, null, null };
            foreach (KeyValuePair<string, MatchBoard.Tile> begin in board.dic_begins)
            {
                // The key's first character is dropped and the rest is parsed as the seat number,
                // so a key ending in 3 fills begins[2]; a suffix that is not a number from 1 to 4
                // throws.
                begins[int.Parse(begin.Key.Substring(1)) - 1] = dic_ways[begin.Value];
            }
            container.p1BeginWay = begins[0];
            container.p2BeginWay = begins[1];
            container.p3BeginWay = begins[2];
            container.p4BeginWay = begins[3];
        }

        /// <summary>The players' panel (four seats, each with its buffs), the clock and the match buttons.</summary>
        private static void mapInfo(Wire wire, GameInfoController info, GameObject gm)
        {
            info.transform.parent = gm.transform;
            info.label_circle.gameObject.AddComponent<Animation>();
            info.label_times.gameObject.AddComponent<Animation>();
            info.sprite_myselftrusteeShip.spriteName = "trusteeship";
            info.sprite_myselftrusteeShip.gameObject.SetActive(false);
            info.btn_zoom.gameObject.SetActive(false);
            // The seat rows are stacked 90 units apart at x = -600: seat 1 at y 210, seat 4 at y
            // -60.
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = new GameObject("player" + i);
                go.transform.parent = info.transform;
                go.transform.localPosition = new Vector3(-600, 300 - 90 * i, 0);
                GamePlayerInfoItem item = go.AddComponent<GamePlayerInfoItem>();
                item.buffController = wire.Add<BuffController>(go, "buffs");
                item.gameInfoController = info;
                // buffController and gameInfoController are set before Fill; the sprites used
                // below are read only after it.
                wire.Fill(item);
                item.sprite_trusteeship.gameObject.SetActive(false);
                item.sprite_flareborder.spriteName = "flareborder";
                item.sprite_flareborder.gameObject.SetActive(false);
                // Every seat starts hidden, so seats that are not in the match stay out of view.
                go.SetActive(false);
                info.ls_players.Add(item);
            }
            Wire.OnClick(info.btn_trusteeship, info, "trusteeship");
            Wire.OnClick(info.btn_zoom, info, "zoom");
            // The leave button is created here, under the info panel, rather than coming from the
            // controller's fields.
            Wire.OnClick(mapButton(info.gameObject, "btn_leave"), info, "leaveGame");
        }

        /// <summary>
        /// Creates a bare named child holding a UIButton; callers then bind its click with
        /// Wire.OnClick.
        /// </summary>
        private static UIButton mapButton(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<UIButton>();
        }

        /// <summary>
        /// The scratch cards: the deck at cardpos, a turn's card flies to destpos, the order cards to
        /// four places in a row. A card's cover (the eraser) wakes when the card can be scratched.
        /// </summary>
        private static void mapCards(ScratchCardController cards)
        {
            cards.cardpos.localPosition = new Vector3(400, -150, 0);
            cards.destpos.localPosition = new Vector3(-100, 100, 0);
            GameObject row = new GameObject("cardRow");
            row.transform.parent = cards.transform;
            row.transform.localPosition = new Vector3(-400, 100, 0);
            // The grid spaces the four card places 220 units apart, starting at x = -400.
            row.AddComponent<UIGrid>().cellWidth = 220;
            cards.trans_cardpos = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject place = new GameObject("cardpos" + (i + 1));
                place.transform.parent = row.transform;
                // The places start inactive, so none shows until the controller uses it.
                place.SetActive(false);
                cards.trans_cardpos[i] = place.transform;
            }
            // The settings below go on the prefab, so every card made from it inherits them.
            ScratchCard card = cards.cardPrefab;
            card.name = "scratchCard";
            card.nextTransform = null;
            card.index = 1;
            card.gameObject.AddComponent<UIWidget>();
            UITexture cover = card.earser.gameObject.AddComponent<UITexture>();
            // The cover is a 100 by 100 texture drawn at 200 by 200; orignTexture holds that same
            // texture object.
            cover.mainTexture = new Texture2D(100, 100);
            cover.width = 200;
            cover.height = 200;
            card.earser.orignTexture = (Texture2D)cover.mainTexture;
            // Both the component and its isEnable flag start off.
            card.earser.enabled = false;
            card.earser.isEnable = false;
            card.label_num.gameObject.name = "label_card";
        }

        /// <summary>The hand of prop cards; a card in the hand is named after its prop (see PropItemName).</summary>
        private static void mapProps(MyPropItemsController props)
        {
            props.myPropItemPrefab.name = "propCard";
            // Because it sits on the prefab, every card dealt into the hand carries its own
            // PropItemName.
            props.myPropItemPrefab.gameObject.AddComponent<PropItemName>();
            props.grid.transform.localPosition = new Vector3(-300, -300, 0);
            props.grid.cellWidth = 120;
        }

        /// <summary>The choose panel: its title and icon over the chooses.</summary>
        private static void mapChooses(ChooseItemsController chooses)
        {
            // The title, grid and icon move under choosePanel, so hiding the panel hides them too.
            foreach (Component c in new Component[] { chooses.label_title, chooses.grid, chooses.sprite_icon })
            {
                c.transform.parent = chooses.choosePanel.transform;
            }
            chooses.chooseItemPrefab.name = "choose";
            chooses.choosePanel.gameObject.SetActive(false);
        }

        /// <summary>The scores panel: four rows, the winner's figure and the way back to the hall.</summary>
        private static void mapScores(Wire wire, ScoreController score)
        {
            GameObject panel = score.scorePanel.gameObject;
            // The rows container and the labels move under scorePanel, so the panel's SetActive
            // shows or hides all of them together.
            foreach (Component c in new Component[] { score.scoreItemController, score.label_mode, score.label_time, score.label_circle, score.label_usetime })
            {
                c.transform.parent = panel.transform;
            }
            NewScoreItemController items = score.scoreItemController;
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = new GameObject("score" + i);
                go.transform.parent = items.transform;
                NewScoreItem item = wire.Attach<NewScoreItem>(go);
                foreach (Component c in new Component[] { item.label_victory, item.label_name, item.label_coin, item.sprite_victory })
                {
                    // The seat number is appended to each child's name, so the four rows' labels
                    // and sprites have distinct names.
                    c.gameObject.name = c.gameObject.name + i;
                }
                go.SetActive(false);
                items.ls_scoreItems.Add(item);
            }
            OnlyRoleShowController show = items.onlyRoleShowController;
            // currentRole is passed by ref, so plainRoleShow can replace the show's current role.
            plainRoleShow(ref show.currentRole, show.myGenerateRole, show.roleRotateController, show.roleContainer, show.loading);
            Wire.OnClick(mapButton(panel, "btn_toHall"), score, "pressToHall");
            // The panel stays hidden until the score is shown.
            panel.SetActive(false);
        }

        /// <summary>The number panel of the conman buff: a button a number.</summary>
        private static void mapShowNums(Wire wire, GameObject gm)
        {
            ShowNumController showNums = wire.Add<ShowNumController>(gm, "showNumController");
            // Six buttons, numbered 1 to 6 in both their num field and their label's name.
            for (int i = 1; i <= 6; i++)
            {
                GameObject go = new GameObject("num" + i);
                go.transform.parent = showNums.showNumPanel.transform;
                ShowNum num = wire.Attach<ShowNum>(go);
                num.num = i;
                num.label_num.gameObject.name = "label_num" + i;
            }
            showNums.showNumPanel.gameObject.SetActive(false);
        }

        /// <summary>The emotes' menu (opened by btn_expression): an Expression an emote.</summary>
        private static void mapExpressions(ExpressionController expressions)
        {
            GameObject menu = expressions.texture_expression.gameObject;
            for (int i = 1; i <= expressionCount; i++)
            {
                GameObject go = new GameObject("expression" + i);
                go.transform.parent = menu.transform;
                // The id is the plain number as a string, matching the exp_<id> resources
                // registered in registerMapAssets.
                go.AddComponent<Expression>().id = i.ToString();
            }
            menu.SetActive(false);
            // The menu button sits on the ExpressionController's object on uiRoot, outside the
            // hidden menu, so it stays clickable.
            Wire.OnClick(mapButton(expressions.gameObject, "btn_expression"), expressions, "operateExpression");
        }

        /// <summary>What the match loads through Resources (blocks, buffs, names, emotes, shadows, ranges, effects) and its motion clips.</summary>
        private static void registerMapAssets()
        {
            PlayerLoop.RegisterResource(GlobalController.scenePath, () => new GameObject("sceneprefab"));
            PlayerLoop.RegisterResource(GlobalController.blockPath, () =>
            {
                // A block is a WayBlock with a picture child that carries the QuadTextureAni.
                GameObject block = new GameObject("block");
                block.AddComponent<WayBlock>();
                GameObject picture = new GameObject("picture");
                picture.transform.parent = block.transform;
                picture.AddComponent<QuadTextureAni>();
                return block;
            });
            PlayerLoop.RegisterResource(GlobalController.buffPath, () =>
            {
                GameObject buff = new GameObject("buff");
                Buff component = buff.AddComponent<Buff>();
                // The sprite and count label are created as children and assigned to the Buff
                // directly.
                component.sprite_buff = mapChild<UISprite>(buff, "sprite_buff");
                component.label_leftcount = mapChild<UILabel>(buff, "label_leftcount");
                return buff;
            });
            PlayerLoop.RegisterResource(GlobalController.roleNamePath, () =>
            {
                GameObject panel = new GameObject("roleNamePanel");
                GameObject name = new GameObject("roleName");
                name.transform.parent = panel.transform;
                name.AddComponent<UILabel>();
                name.AddComponent<FollowedName>();
                return panel;
            });
            for (int i = 1; i <= expressionCount; i++)
            {
                // The lambda captures this per-iteration string; capturing i, which the for loop
                // shares across iterations, would make every factory see 5.
                string id = i.ToString();
                PlayerLoop.RegisterResource(GlobalController.expressionPath + "exp_" + id, () =>
                {
                    GameObject expression = new GameObject("exp_" + id);
                    expression.AddComponent<UISprite>().spriteName = "exp_" + id;
                    expression.AddComponent<FollowedExpression>();
                    return expression;
                });
            }
            PlayerLoop.RegisterResource(GlobalController.shadowPath, () => new GameObject("shadow"));
            PlayerLoop.RegisterResource(GlobalController.attackrangePath + Flag.attackrangeName, () => new GameObject(Flag.attackrangeName));
            // the roles' motions (motions/<role>@<motion>.assetbundle) are clips
            foreach (string file in Directory.GetFiles(Path.Combine(Program.findRoot(), "data", "StreamingAssets", "resources", "motions")))
            {
                string key = Path.GetFileNameWithoutExtension(file);
                PlayerLoop.RegisterResource("bundle/" + key, () => new AnimationClip { name = key, length = 1 });
            }
            foreach (string fx in new[] { "fx_trail", "fx_origin" })
            {
                // Copied to a local so each factory names its object after its own effect.
                string name = fx;
                PlayerLoop.RegisterResource("fxEffect/" + name, () => new GameObject(name));
            }
        }

        /// <summary>
        /// Same as mapButton, but for any component type; callers assign the result to a field.
        /// </summary>
        private static T mapChild<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        /// <summary>Names a card of the hand after its prop, so that a player can tap the one it means.</summary>
        private class PropItemName : MonoBehaviour
        {
            void Update()
            {
                // Until the item has a pcc the name is left unchanged; after that it is renamed to
                // the prop's Id on every frame.
                MyPropItem item = GetComponent<MyPropItem>();
                if (item.pcc != null)
                    gameObject.name = item.pcc.Id;
            }
        }

        /// <summary>Names the pawns after their seats (P1 to P4), so that a player can tap the one it means.</summary>
        private class RoleNames : MonoBehaviour
        {
            void Update()
            {
                // Runs every frame, so roles added to dic_roles after start are renamed too.
                foreach (Role role in GetComponent<GameManager>().dic_roles.Values)
                    role.gameObject.name = role.playerIndex;
            }
        }
    }
}
