/*
 * Builds the hall scene in code and registers it under the hall scene name. buildHall makes the UI
 * root and camera and one shared set of loaders. It then builds either the old or the new
 * controller set, depending on runner.NewSet, followed by the channel stars and the shop, friends
 * and tutorial parts. Small helpers make each child: hallKeep adds and keeps a component, hallPart
 * also applies the scene's links before the wire fills the rest, and the figure helpers give each
 * preview its own generator, container, rotation and spinner. Several links call methods by name
 * through EventDelegate, OnClick and reflection, so a renamed method or field silently breaks
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// Only hands buildHall over under the hall scene name; nothing is built here.
        /// </summary>
        static partial void registerHall()
        {
            PlayerLoop.RegisterScene(Flag.HallSceneName, buildHall);
        }

        // the loaders the hall's figures share: motions, sounds, background atlases and pets
        private class HallLoaders
        {
            /// <summary>
            /// One instance of each loader sits on the loaders object. Every seat and preview gets
            /// these same instances, while each figure's generator gets its own ObjUtils.
            /// </summary>
            public MotionUtils motions;
            public SoundUtils sounds;
            public AtlasUtils atlases;
            public ObjUtils pets;
        }

        /// <summary>
        /// The hall: the UIRoot with its UI camera, then the old HallController set (room list, create
        /// panel, in-room panel) or the New* set (mode, room list, create and in-room panels), then the
        /// shop, friends and tutorial panels.
        /// </summary>
        private static void buildHall()
        {
            scene("UI Root", (wire, root) =>
            {
                // The root is tagged and gets a UIRoot, and its child camera is tagged as the UI
                // camera.
                root.tag = Tags.UIRootName;
                root.AddComponent<UIRoot>();
                GameObject camera = new GameObject("UICamera");
                camera.transform.parent = root.transform;
                camera.tag = Tags.uiCameraName;
                camera.AddComponent<Camera>();
                GameObject go = new GameObject("loaders");
                go.transform.parent = root.transform;
                HallLoaders loaders = new HallLoaders();
                // Each loader goes through wire.Keep, like every controller the scene builds,
                // before the set builders hand it to figures.
                loaders.motions = wire.Keep(go.AddComponent<MotionUtils>());
                loaders.sounds = wire.Keep(go.AddComponent<SoundUtils>());
                loaders.atlases = wire.Keep(go.AddComponent<AtlasUtils>());
                loaders.pets = wire.Keep(go.AddComponent<ObjUtils>());
                // The pets loader reads from the pets directory, not the assetbundles one a
                // figure's generator uses.
                loaders.pets.dirName = "pets";
                // Exactly one set is built; the parts after it look up what that set made.
                if (runner.NewSet)
                {
                    newHall(wire, root, loaders);
                }
                else
                {
                    oldHall(wire, root, loaders);
                }
                HallChannelItem channel = hallPart<HallChannelItem>(wire, root, "channel", null);
                channel.brightStarName = "star_bright";
                channel.darkStarName = "star_dark";
                // Six star sprites, star1 to star6, go into ls_stars in that order.
                for (int i = 1; i <= 6; i++)
                {
                    channel.ls_stars.Add(wire.Add<UISprite>(channel.gameObject, "star" + i));
                }
                // These run after the set because hallFriends finds the chat and in-room
                // controllers the set made.
                hallShop(wire, root);
                hallFriends(wire, root);
                hallTutorial(wire, root);
            });
        }

        private static void oldHall(Wire wire, GameObject root, HallLoaders loaders)
        {
            // The old controller sits on the root. Its three panels are added first because
            // everything after is parented under them.
            HallController hall = wire.Keep(root.AddComponent<HallController>());
            hall.roomPanel = wire.Add<UIPanel>(root, "roomPanel");
            hall.createRoomPanel = wire.Add<UIPanel>(root, "createRoomPanel");
            hall.inRoomPanel = wire.Add<UIPanel>(root, "inRoomPanel");
            hall.loading = hallSpinner(root);
            hall.playerInfoItem = hallPlayerInfo(wire, root, loaders);
            // This chat starts with one shared channel, and hallFriends later splits off the room
            // and private channels.
            hall.chatController = hallChatPanel(wire, root);
            GameObject roomPanel = hall.roomPanel.gameObject, createPanel = hall.createRoomPanel.gameObject, inRoomPanel = hall.inRoomPanel.gameObject;
            // These four are only created and kept here; each is linked and filled in its own
            // section below.
            RoomController rooms = hallKeep<RoomController>(wire, roomPanel, "rooms");
            InRoomController inRoom = hallKeep<InRoomController>(wire, inRoomPanel, "inRoom");
            PlayerItemsController players = hallKeep<PlayerItemsController>(wire, inRoomPanel, "players");
            OperatePlayerController operate = hallKeep<OperatePlayerController>(wire, inRoomPanel, "operate");

            // the room list
            rooms.hallController = hall;
            rooms.soundUtils = loaders.sounds;
            // Links are set before Fill; the grid, scroll view, password input and item prefab
            // used next are not set here.
            wire.Fill(rooms);
            rooms.grid.transform.parent = rooms.scrollView.transform;
            // Names like PWSumbit must stay exactly as the target methods are spelled, since
            // EventDelegate looks the method up by name.
            rooms.input_password.onSubmit.Add(new EventDelegate(rooms, "PWSumbit"));
            RoomItem item = rooms.roomItemPrefab;
            item.name = "roomItem";
            item.sprite_lock.spriteName = "lock";
            Wire.OnClick(rooms.btn_next, rooms, "getNextRooms");
            Wire.OnClick(rooms.btn_preview, rooms, "getPreviewRooms");
            // hallWire adds the button and writes it into the HallController field of the same
            // name. Exit sits on the root, quick join on the room panel.
            hallWire(wire, hall, "btn_exitHall", root, "exitHall");
            hallWire(wire, hall, "btn_quickJoinRoom", roomPanel, "quickJoinRoom");
            Wire.OnClick(wire.Add<UIButton>(roomPanel, "btn_single"), hall, "toSingleCreatingRoom");
            Wire.OnClick(wire.Add<UIButton>(roomPanel, "btn_multi"), hall, "toMultiCreatingRoom");

            // the in-room panel, its seats and the menu a seat opens
            inRoom.soundUtils = loaders.sounds;
            // At this point this is still the one shared channel; hallChat later replaces it with
            // the new room channel.
            inRoom.roomChatController = hall.chatController.roomChatSendController;
            wire.Fill(inRoom);
            hall.chatController.inRoomController = inRoom;
            Wire.OnClick(inRoom.btn_exitRoom, inRoom, "exitRoom");
            inRoom.coverPanel.gameObject.SetActive(false);
            inRoom.sprite_lock.spriteName = "lock";
            // Each state has a plain and a _press sprite name: begin, prepare and cancel.
            players.beginspriteName1 = "btn_begin";
            players.beginspriteName2 = "btn_begin_press";
            players.preparespriteName1 = "btn_prepare";
            players.preparespriteName2 = "btn_prepare_press";
            players.cancelPSpriteName1 = "btn_cancel";
            players.cancelPSpriteName2 = "btn_cancel_press";
            wire.Fill(players);
            // The players' start-or-ready button calls the in-room panel's sendChangePrepare, not
            // a method of players.
            Wire.OnClick(players.btn_beginPrepare, inRoom, "sendChangePrepare");
            operate.playerInfoItem = hall.playerInfoItem;
            operate.height1 = 120;
            operate.height2 = 80;
            wire.Fill(operate);
            // The kick and add-friend buttons move into the menu background, and btn_lookInfo is
            // added there, so the whole menu shows and hides as one; it starts hidden.
            GameObject menu = operate.sprite_bg.gameObject;
            operate.btn_kick.transform.parent = menu.transform;
            operate.btn_addFriend.transform.parent = menu.transform;
            Wire.OnClick(operate.btn_kick, operate, "operateKick");
            Wire.OnClick(operate.btn_addFriend, operate, "operateAddFriend");
            Wire.OnClick(wire.Add<UIButton>(menu, "btn_lookInfo"), operate, "lookInfo");
            menu.SetActive(false);
            // Four seats, seat1 to seat4, each with its own generator, container, rotation and
            // spinner but the shared loaders.
            players.playItems = new PlayerItem[4];
            for (int i = 0; i < players.playItems.Length; i++)
            {
                PlayerItem seat = hallPart<PlayerItem>(wire, inRoomPanel, "seat" + (i + 1), c =>
                {
                    c.roleInfo = new RolePlayerInfo();
                    c.myGenerateRole = hallGenerator(c.gameObject);
                    c.roleContainer = hallContainer(c.gameObject);
                    c.roleRotateController = hallRotate(c.gameObject);
                    c.loading = hallSpinner(c.gameObject);
                    c.motionUtils = loaders.motions;
                    c.atlasUtils = loaders.atlases;
                    c.petUtils = loaders.pets;
                });
                // Runs after hallPart's Fill, so any figure or pet filled in is destroyed again;
                // figures are made at run time.
                hallNoFigure(ref seat.currentRole);
                hallNoFigure(ref seat.pet);
                seat.sprite_leader.spriteName = "leader";
                seat.sprite_prepare.spriteName = "prepare";
                seat.sprite_ai.spriteName = "ai";
                // reset comes last, after the sprite names are set and the figures cleared.
                seat.reset();
                players.playItems[i] = seat;
            }

            // the create panel: a map card with its time spheres, a game mode, a name and a password
            MapController maps = hallPart<MapController>(wire, createPanel, "maps", null);
            MapItemsController mapItems = maps.mapItemsController;
            mapItems.transform.parent = maps.chooseMapPanel.transform;
            Wire.OnClick(mapItems.btn_left, mapItems, "rightMove");
            Wire.OnClick(mapItems.btn_right, mapItems, "leftMove");
            MapItem map = mapItems.mapItemPrefab;
            map.name = "mapItem";
            map.sprite_map.width = 300;
            Wire.OnClick(map.btn_add, map, "add");
            Wire.OnClick(map.btn_minus, map, "minus");
            // The list is made in links, so it exists before the loop below adds to it.
            GameModelItemsController modes = hallPart<GameModelItemsController>(wire, createPanel, "modes", c => c.lsGameModelItem = new List<GameModelItem>());
            // One item per Room.GameMode value, in enum order. Its names come from the value, so a
            // value X gives the child mode_X and the sprites mode_X_on and mode_X.
            foreach (Room.GameMode mode in Enum.GetValues(typeof(Room.GameMode)))
            {
                // The lambda captures mode; since C# 5 each foreach pass has its own variable, so
                // every item gets its own mode.
                GameModelItem modeItem = hallPart<GameModelItem>(wire, modes.gameObject, "mode_" + mode, c => c.gameMode = mode);
                modeItem.activePicName = "mode_" + mode + "_on";
                modeItem.deactivePicName = "mode_" + mode;
                modes.lsGameModelItem.Add(modeItem);
            }
            RoomNamePassController namePass = hallPart<RoomNamePassController>(wire, createPanel, "namePass", c =>
            {
                c.activePassName = "pass_on";
                c.deactivePassName = "pass_off";
            });
            // Toggling the password calls changePwmode, and the password field starts disabled.
            namePass.uiToggle.onChange.Add(new EventDelegate(namePass, "changePwmode"));
            namePass.input_roomPass.enabled = false;
            CreateRoomController create = hallPart<CreateRoomController>(wire, createPanel, "createRoom", null);
            // With a null method, hallWire only adds btn_createRoom and sets the field; its click
            // goes to the create controller on the next line.
            hallWire(wire, hall, "btn_createRoom", createPanel, null);
            Wire.OnClick(hall.btn_createRoom, create, "createRoom");
            Wire.OnClick(wire.Add<UIButton>(createPanel, "btn_cancel"), hall, "toWaitingChooseRoom");

            // The hall is filled last, after every field set above. Then the back button moves to
            // the room panel, and the room tab and the other two panels start hidden.
            wire.Fill(hall);
            hall.btn_back.transform.parent = roomPanel.transform;
            hall.roomTab.gameObject.SetActive(false);
            createPanel.SetActive(false);
            inRoomPanel.SetActive(false);
        }

        private static void newHall(Wire wire, GameObject root, HallLoaders loaders)
        {
            NewHallController hall = wire.Keep(root.AddComponent<NewHallController>());
            // Each panel is set by reflection from its name, so every name must match a public
            // field of NewHallController. For a missing name GetField returns null and SetValue
            // throws.
            foreach (string name in new[] { "modePanel", "waitingroomPanel", "createRoomPanel", "inRoomPanel", "playerInfoPanel", "functionPanel" })
            {
                typeof(NewHallController).GetField(name).SetValue(hall, wire.Add<UIPanel>(root, name));
            }
            // multiShowPanel is set here because the panel list just below reads its object.
            hall.multiShowPanel = hallPart<TweenShowWidget>(wire, root, "multiShowPanel", c => c.offset = new Vector3(0, 200, 0));
            // The same single-channel chat as the old set; its room channel is read later for the
            // in-room panel.
            ChatController chat = hallChatPanel(wire, root);
            GameObject modePanel = hall.modePanel.gameObject, roomPanel = hall.waitingroomPanel.gameObject, createPanel = hall.createRoomPanel.gameObject,
                inRoomPanel = hall.inRoomPanel.gameObject, multiPanel = hall.multiShowPanel.gameObject;
            // The player info item is only kept and filled; none of the hall's fields is given it.
            hallPart<NewPlayerInfoItem>(wire, hall.playerInfoPanel.gameObject, "playerInfo", null);

            // the mode screen and the multi-player choices
            Wire.OnClick(wire.Add<UIButton>(modePanel, "btn_single"), hall, "toSingleShowPanel");
            Wire.OnClick(wire.Add<UIButton>(modePanel, "btn_multi"), hall, "toMultiShowPanel");
            Wire.OnClick(wire.Add<UIButton>(modePanel, "btn_competition"), hall, "toCompetion");
            Wire.OnClick(wire.Add<UIButton>(modePanel, "btn_changeRole"), hall, "changeRole");
            // The quick-join button is also stored in the hall's field before its click is wired.
            hall.btn_quickJoinRoom = wire.Add<UIButton>(multiPanel, "btn_quickJoinRoom");
            Wire.OnClick(hall.btn_quickJoinRoom, hall, "quickJoinRoom");
            Wire.OnClick(wire.Add<UIButton>(multiPanel, "btn_roomList"), hall, "toWaitingChooseRoom");
            Wire.OnClick(wire.Add<UIButton>(multiPanel, "btn_create"), hall, "toCreatingRoom");
            Wire.OnClick(wire.Add<UIButton>(multiPanel, "btn_back"), hall, "toWaitingChooseMode");

            // the seats; the start-or-ready button is the in-room panel's
            NewInRoomController inRoom = hallKeep<NewInRoomController>(wire, inRoomPanel, "inRoom");
            inRoom.soundUtils = loaders.sounds;
            // btn_begin is made on the in-room panel before players, so the players' links can
            // take that same button.
            inRoom.btn_begin = wire.Add<UIButton>(inRoomPanel, "btn_begin");
            NewPlayerItemsController players = hallPart<NewPlayerItemsController>(wire, inRoomPanel, "players", c =>
            {
                c.btn_beginPrepare = inRoom.btn_begin;
                c.beginspriteName1 = "btn_begin";
                c.beginspriteName2 = "btn_begin_press";
                c.preparespriteName1 = "btn_prepare";
                c.preparespriteName2 = "btn_prepare_press";
                c.cancelPSpriteName1 = "btn_cancel";
                c.cancelPSpriteName2 = "btn_cancel_press";
            });
            // Each seat is a plain object under players.gird holding a role show and a
            // NewPlayerItem. The item shares the show's container, rotation and spinner.
            players.playItems = new NewPlayerItem[4];
            for (int i = 0; i < players.playItems.Length; i++)
            {
                GameObject seat = new GameObject("seat" + (i + 1));
                seat.transform.parent = players.gird.transform;
                OnlyRoleShowController show = hallPart<OnlyRoleShowController>(wire, seat, "roleShow", c =>
                {
                    c.myGenerateRole = hallGenerator(c.gameObject);
                    c.roleContainer = hallContainer(c.gameObject);
                    c.roleRotateController = hallRotate(c.gameObject);
                    c.loading = hallSpinner(c.gameObject);
                    c.motionUtils = loaders.motions;
                });
                // The show's filled figure is cleared before the item copies the show's parts.
                hallNoFigure(ref show.currentRole);
                NewPlayerItem item = wire.Keep(seat.AddComponent<NewPlayerItem>());
                item.roleInfo = new RolePlayerInfo();
                item.roleShowController = show;
                item.roleContainer = show.roleContainer;
                item.roleRotateController = show.roleRotateController;
                item.loading = show.loading;
                item.motionUtils = loaders.motions;
                // As with the old seats, the item is filled after its links, and its sprites are
                // named and reset after that.
                wire.Fill(item);
                item.sprite_leader.spriteName = "leader";
                item.sprite_prepare.spriteName = "prepare";
                item.reset();
                players.playItems[i] = item;
            }

            // the room list on the UIRoot, where its items look it up, with its search bar
            NewRoomController rooms = wire.Keep(root.AddComponent<NewRoomController>());
            rooms.hallController = hall;
            rooms.loading = hallSpinner(root);
            // Each named field gets a new child of the room panel of that field's own declared
            // type, read by reflection. A name missing from NewRoomController makes GetField
            // return null, and the next call throws.
            foreach (string name in new[] { "grid", "grid_searchRoom", "btn_next", "btn_preview", "btn_search", "btn_close" })
            {
                Type type = typeof(NewRoomController).GetField(name).FieldType;
                typeof(NewRoomController).GetField(name).SetValue(rooms, wire.Add(type, roomPanel, name));
            }
            // The search input and its button sit under btn_search.
            rooms.input_searchRoom = wire.Add<UIInput>(rooms.btn_search.gameObject, "input_searchRoom");
            rooms.btn_searchRoom = wire.Add<UIButton>(rooms.btn_search.gameObject, "btn_searchRoom");
            // Fill comes after these fields are set; roomItemPrefab, used next, is not set here.
            wire.Fill(rooms);
            rooms.roomItemPrefab.name = "roomItem";
            Wire.OnClick(rooms.btn_next, rooms, "getNextRooms");
            Wire.OnClick(rooms.btn_preview, rooms, "getPreviewRooms");
            Wire.OnClick(rooms.btn_searchRoom, rooms, "requestSearchRoom");
            // btn_close calls showSearchUI; both it and the search grid start hidden.
            Wire.OnClick(rooms.btn_close, rooms, "showSearchUI");
            rooms.grid_searchRoom.gameObject.SetActive(false);
            rooms.btn_close.gameObject.SetActive(false);
            Wire.OnClick(wire.Add<UIButton>(roomPanel, "btn_create"), hall, "toCreatingRoom");
            Wire.OnClick(wire.Add<UIButton>(roomPanel, "btn_back"), hall, "toWaitingChooseMode");

            // the in-room panel
            inRoom.roomChatController = chat.roomChatSendController;
            // inRoom was kept earlier but is filled only now, after btn_begin and the room chat
            // are set.
            wire.Fill(inRoom);
            chat.newInRoomController = inRoom;
            // The begin button made for the seats calls the in-room panel's sendChangePrepare.
            Wire.OnClick(inRoom.btn_begin, inRoom, "sendChangePrepare");
            Wire.OnClick(inRoom.btn_exitRoom, inRoom, "exitRoom");
            inRoom.coverPanel.gameObject.SetActive(false);

            // the create panel: the map strip centres on a card (UICenterOnChild beside the strip's grid)
            NewCreateRoomController create = hallPart<NewCreateRoomController>(wire, createPanel, "createRoom", c => c.hallController = hall);
            NewMapItemsController mapItems = create.mapItemsController;
            // The filled grid child is destroyed and replaced by a UIGrid on the strip's own
            // object, so grid and centring share one object.
            Object.DestroyImmediate(mapItems.grid.gameObject);
            mapItems.grid = mapItems.gameObject.AddComponent<UIGrid>();
            mapItems.gameObject.AddComponent<UICenterOnChild>();
            NewMapItem map = mapItems.mapItemPrefab;
            map.name = "mapItem";
            map.diffStarPrefab.AddComponent<UISprite>().spriteName = "star";
            // modes and choose are paired by index, so toggle_survive calls toSurvival and so on;
            // both arrays must keep the same length and order.
            string[] modes = { "toggle_survive", "toggle_escape", "toggle_landlord", "toggle_team" };
            string[] choose = { "toSurvival", "toEscape", "toLandlord", "toTeam" };
            for (int i = 0; i < modes.Length; i++)
            {
                // Each toggle is read from the create controller's field of that name, so
                // hallPart's Fill must already have set it.
                UIToggle toggle = (UIToggle)typeof(NewCreateRoomController).GetField(modes[i]).GetValue(create);
                toggle.transform.parent = create.grid.transform;
                // All four share one NGUI toggle group, so only one can be on at a time. After the
                // loop, toggle_survive is the one chosen.
                toggle.group = 21;
                toggle.onChange.Add(new EventDelegate(create, choose[i]));
            }
            create.toggle_survive.value = true;
            // The hall's btn_createRoom is the create panel's own button, not a new one.
            hall.btn_createRoom = create.btn_createRoom;
            Wire.OnClick(create.btn_createRoom, create, "createRoom");
            Wire.OnClick(wire.Add<UIButton>(createPanel, "btn_back"), hall, "back");

            // The hall is filled last; then every panel but the mode panel starts hidden.
            wire.Fill(hall);
            foreach (GameObject panel in new[] { roomPanel, createPanel, inRoomPanel, multiPanel })
            {
                panel.SetActive(false);
            }
        }

        /// <summary>Component T on a new child, counted among the scene's objects, its fields still empty.</summary>
        private static T hallKeep<T>(Wire wire, GameObject parent, string name) where T : Component
        {
            // Parenting comes before AddComponent, and the component is kept but left unfilled.
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return wire.Keep(go.AddComponent<T>());
        }

        /// <summary>The same, then links sets the fields the scene links and the wire fills the rest.</summary>
        private static T hallPart<T>(Wire wire, GameObject parent, string name, Action<T> links) where T : Component
        {
            // The order is keep, then links, then Fill, so links are in place before the wire
            // fills the others. Null links goes straight to Fill.
            T c = hallKeep<T>(wire, parent, name);
            if (links != null)
            {
                links(c);
            }
            wire.Fill(c);
            return c;
        }

        /// <summary>The button field of the old hall as a child of parent, and what it does.</summary>
        private static void hallWire(Wire wire, HallController hall, string field, GameObject parent, string method)
        {
            // The child and the HallController field share one name, for example
            // btn_quickJoinRoom. A name with no public field makes GetField return null, and
            // SetValue throws. A null method leaves the click unwired.
            UIButton button = wire.Add<UIButton>(parent, field);
            typeof(HallController).GetField(field).SetValue(hall, button);
            if (method != null)
            {
                Wire.OnClick(button, hall, method);
            }
        }

        /// <summary>
        /// The hall's player panel (old set): the player's figure in its preview and the texts; a
        /// seat's player shows there too, with a button back to one's own.
        /// </summary>
        private static PlayerInfoItem hallPlayerInfo(Wire wire, GameObject root, HallLoaders loaders)
        {
            // Made without hallKeep, so it is created and kept first and reparented to the root
            // after.
            PlayerInfoItem info = wire.Keep(new GameObject("playerInfoItem").AddComponent<PlayerInfoItem>());
            info.transform.parent = root.transform;
            // The preview links back to info and gets its own figure parts but the shared loaders.
            info.Pc = hallPart<PreviewController>(wire, info.gameObject, "preview", c =>
            {
                c.playerInfoItem = info;
                c.mgRole = hallGenerator(c.gameObject);
                c.roleContainer = hallContainer(c.gameObject);
                c.roleRotateController = hallRotate(c.gameObject);
                c.loading = hallSpinner(c.gameObject);
                c.motionUtils = loaders.motions;
                c.soundUtils = loaders.sounds;
                c.atlasUtils = loaders.atlases;
                c.petUtils = loaders.pets;
            });
            info.Pc.gameObject.AddComponent<AudioSource>();
            // Any figure or pet the fill put in is removed, as in the seats.
            hallNoFigure(ref info.Pc.myRole);
            hallNoFigure(ref info.Pc.pet);
            wire.Fill(info);
            info.sprite_coin.spriteName = Flag.coinName;
            Wire.OnClick(info.btn_close, info, "initMyself");
            return info;
        }

        /// <summary>The chat the in-room panel talks to: one channel for hall, room and private until the friends part adds the others.</summary>
        private static ChatController hallChatPanel(Wire wire, GameObject root)
        {
            // Made and kept by hand, like hallChat's hand-made case, but its one channel comes
            // through hallPart.
            GameObject go = new GameObject("chat");
            go.transform.parent = root.transform;
            ChatController chat = wire.Keep(go.AddComponent<ChatController>());
            chat.chatPanel = wire.Add<UIPanel>(go, "chatPanel");
            ChatSendController channel = hallPart<ChatSendController>(wire, chat.chatPanel.gameObject, "hallChat", c => c.chatController = chat);
            // All three fields hold one channel, so each reader has a working channel before
            // hallChat gives room and private their own.
            chat.hallChatSendController = channel;
            chat.roomChatSendController = channel;
            chat.privateChatSendController = channel;
            // The chat panel starts hidden.
            chat.chatPanel.gameObject.SetActive(false);
            return chat;
        }

        /// <summary>A figure's own generator; its loader reads the role's element bundles.</summary>
        private static MyGenerateRole hallGenerator(GameObject parent)
        {
            // Each figure gets its own generator with its own ObjUtils reading assetbundles,
            // unlike the shared pets loader.
            GameObject go = new GameObject("myGenerateRole");
            go.transform.parent = parent.transform;
            MyGenerateRole generator = go.AddComponent<MyGenerateRole>();
            generator.mobjUtils = go.AddComponent<ObjUtils>();
            generator.mobjUtils.dirName = "assetbundles";
            return generator;
        }

        /// <summary>Where a figure stands: a scale for each role of role.xml and the idle controller.</summary>
        private static RoleContainer hallContainer(GameObject parent)
        {
            GameObject go = new GameObject("roleContainer");
            go.transform.parent = parent.transform;
            RoleContainer container = go.AddComponent<RoleContainer>();
            // The controller is built from a single empty clip named idle.
            container.animatorController = new RuntimeAnimatorController(new AnimationClip { name = "idle" });
            // One entry per role config, in config order, so ls_roles and vectScale stay the same
            // length. Index i holds the role ID and a scale of one, and with no configs both stay
            // empty.
            foreach (RoleConfigModel role in Utils.roleConfigs.RoleConfigModels)
            {
                container.ls_roles.Add(role.RoleID);
                container.vectScale.Add(Vector3.one);
            }
            return container;
        }

        private static RoleRotateController hallRotate(GameObject parent)
        {
            GameObject go = new GameObject("roleRotate");
            go.transform.parent = parent.transform;
            RoleRotateController rotate = go.AddComponent<RoleRotateController>();
            // Every figure's rotation has useClick off.
            rotate.useClick = false;
            return rotate;
        }

        private static NGUIAniController hallSpinner(GameObject parent)
        {
            GameObject go = new GameObject("loading");
            go.transform.parent = parent.transform;
            // The object is deactivated before the component is added, so the spinner starts
            // hidden and its Awake waits until the object is activated.
            go.SetActive(false);
            return go.AddComponent<NGUIAniController>();
        }

        // a figure is made at run time: the scene holds none
        private static void hallNoFigure(ref GameObject figure)
        {
            // DestroyImmediate removes the object now, not at the end of the frame, while the
            // scene is still being built.
            if (figure != null)
            {
                Object.DestroyImmediate(figure);
            }
            // The field itself is cleared through ref, not a local copy, so no reference to the
            // destroyed object is left.
            figure = null;
        }
    }
}
