/*
 * Builds the hall's shop, wardrobe, cart, purchase and pay panels, and the rename, binding and
 * rating panels, all under the given UI root. hallShop builds them in order. The player panel
 * comes first because its PreviewController is handed to the tabs, the wardrobe and the item
 * boxes. shopProps must run before the rename panel, which links to its result. After the parts
 * exist, hallShop links the shop to whichever hall is present, then Fill completes it. Its buttons
 * are bound with Wire.OnClick, and every panel ends hidden. shopPart, shopChild and shopButton
 * create each piece as a named child object carrying one component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// The hall's shop and wardrobe, and the account's own panels: rename, binding, rating, pay.
    /// ShopController, ContentController, MeccartItemsController and PurchaseController sit on the
    /// UIRoot, where the items look them up.
    /// </summary>
    public static partial class Scenes
    {
        // the scene's tabs and slots, one a category of the role configs
        private static readonly string[] shopDressTabs = { "hair", "face", "top", "pants", "shoes", "bg" };
        /// <summary>
        /// Slot names of the motion package, one used-content group each, in this order.
        /// </summary>
        private static readonly string[] shopMotionSlots = { "空闲动作", "行走动作", "胜利动作", "失败动作" };
        /// <summary>
        /// Slot names of the sound package, one used-content group each.
        /// </summary>
        private static readonly string[] shopSoundSlots = { "入场音", "胜利声音", "失败声音" };
        // the store's products on the pay panel (price.xml's ids)
        private static readonly string[] shopPayItems = { "diamond_60", "diamond_300", "diamond_680" };

        static partial void hallShop(Wire wire, GameObject uiRoot)
        {
            // The shop sits on uiRoot itself, where the items look it up.
            ShopController shop = wire.Keep(uiRoot.AddComponent<ShopController>());
            shop.shopPanel = wire.Add<UIPanel>(uiRoot, "shopPanel");
            GameObject panel = shop.shopPanel.gameObject;
            // Built first, because its PreviewController (pc) feeds the tabs, the wardrobe and the
            // message boxes below.
            PlayerInfoItem info = shopPlayerInfo(wire, uiRoot);
            PreviewController pc = info.Pc;
            shop.playerInfoItem = info;
            shop.pc = pc;
            shop.meccartItemsController = shopMeccart(wire, uiRoot);
            shopPurchase(wire, uiRoot);
            shop.contentController = shopWardrobe(wire, uiRoot, pc);
            shop.dmsMsgBox = shopMsgBox(wire, panel, "dmsMsgBox", pc);
            shop.ls_dic = new List<ContentItemsController>();
            // ls_dic holds the dress tabs in shopDressTabs order.
            foreach (string category in shopDressTabs)
            {
                shop.ls_dic.Add(shopTab(wire, panel, "tab_" + category, category, pc));
            }
            // Motion, sound and pet tabs take their category from Flag constants; the prop and
            // other tabs use fixed category strings.
            shop.mic = shopTab(wire, panel, "tab_motion", Flag.motionBeginToBuy, pc);
            shop.sic = shopTab(wire, panel, "tab_sound", Flag.soundBeginToBuy, pc);
            shop.petic = shopTab(wire, panel, "tab_pet", Flag.petBeginToBuy, pc);
            shop.pic = shopTab(wire, panel, "tab_prop", "游戏", pc);
            shop.otherPic = shopTab(wire, panel, "tab_other", "其他", pc);
            shop.label_coin = wire.Add<UILabel>(panel, "label_coin");
            shop.label_diamond = wire.Add<UILabel>(panel, "label_diamond");
            shop.mpcc = shopProps(wire, panel);
            shop.payController = shopPay(wire, panel);
            HallController hall = wire.Find<HallController>();
            NewHallController newHall = wire.Find<NewHallController>();
            // If both halls are found, the new hall's branch runs second and its roomPanel and
            // leave button win.
            if (hall != null)
            {
                shop.roomPanel = hall.roomPanel;
                shop.btn_leaveRoom = wire.Find<InRoomController>().btn_exitRoom;
            }
            if (newHall != null)
            {
                shop.roomPanel = newHall.waitingroomPanel;
                shop.functionPanel = newHall.functionPanel;
                shop.btn_leaveRoom = wire.Find<NewInRoomController>().btn_exitRoom;
            }
            // Runs after the hall links, so they are already in place when Fill runs.
            wire.Fill(shop);
            Wire.OnClick(shopButton(panel, "btn_meccart"), shop.meccartItemsController, "showMeccartPanel");
            Wire.OnClick(shopButton(panel, "btn_saveDresses"), pc, "saveDresses");
            Wire.OnClick(shopButton(panel, "btn_closeShop"), shop, "hideShopController");
            // functionPanel is read here, after Fill; it comes from the new hall or from Fill.
            Wire.OnClick(shopButton(shop.functionPanel.gameObject, "btn_shop"), shop, "showShopController");
            Wire.OnClick(shopButton(shop.functionPanel.gameObject, "btn_wardrobe"), shop.contentController, "showContent");
            // Hidden only after its buttons exist.
            panel.SetActive(false);

            // Links to shop.mpcc, so shopProps (above) must already have run.
            RoleChangeNameController rename = shopPart<RoleChangeNameController>(wire, uiRoot, "roleChangeName", c => c.myPropCardsController = shop.mpcc);
            rename.innput_name.transform.parent = rename.panel_changeName.transform;
            Wire.OnClick(shopButton(rename.panel_changeName.gameObject, "btn_okName"), rename, "changeName");
            Wire.OnClick(shopButton(rename.panel_changeName.gameObject, "btn_cancelName"), rename, "hideChangeNamePanel");
            rename.panel_changeName.gameObject.SetActive(false);
            // The rename panel opens from the player panel's own button.
            Wire.OnClick(info.btn_changeName, rename, "showChangeNamePanel");

            BindingAccountController binding = wire.Add<BindingAccountController>(uiRoot, "binding");
            // The inputs and the bind button move under panel_bing, so hiding that panel hides the
            // whole form.
            foreach (Component c in new Component[] { binding.input_account, binding.input_password, binding.input_confirmpassword, binding.btn_binding })
            {
                c.transform.parent = binding.panel_bing.transform;
            }
            Wire.OnClick(binding.btn_binding, binding, "binding");
            Wire.OnClick(shopButton(binding.panel_bing.gameObject, "btn_closeBinding"), binding, "hideBindingPanel");
            binding.panel_bing.gameObject.SetActive(false);
            // The rating panel belongs to the binding controller and is reached through it.
            RatingController rating = binding.ratingController;
            // Its three buttons call goRating, nextTime and confuse respectively.
            Wire.OnClick(shopButton(rating.panel_rating.gameObject, "btn_rate"), rating, "goRating");
            Wire.OnClick(shopButton(rating.panel_rating.gameObject, "btn_later"), rating, "nextTime");
            Wire.OnClick(shopButton(rating.panel_rating.gameObject, "btn_never"), rating, "confuse");
            rating.panel_rating.gameObject.SetActive(false);
        }

        /// <summary>
        /// The player panel with the shop's figure: the old hall's own, or (New* hall) one made as the
        /// old hall makes it, with its own loaders.
        /// </summary>
        private static PlayerInfoItem shopPlayerInfo(Wire wire, GameObject uiRoot)
        {
            // An existing PlayerInfoItem is returned as is, and none of the setup below runs for
            // it.
            PlayerInfoItem info = wire.Find<PlayerInfoItem>();
            if (info != null)
            {
                return info;
            }
            info = wire.Keep(new GameObject("playerInfoItem").AddComponent<PlayerInfoItem>());
            info.transform.parent = uiRoot.transform;
            info.Pc = shopPart<PreviewController>(wire, info.gameObject, "preview", c =>
            {
                c.playerInfoItem = info;
                GameObject go = new GameObject("myGenerateRole");
                go.transform.parent = c.transform;
                c.mgRole = go.AddComponent<MyGenerateRole>();
                c.mgRole.mobjUtils = go.AddComponent<ObjUtils>();
                c.mgRole.mobjUtils.dirName = "assetbundles";
                c.roleContainer = shopChild<RoleContainer>(c.gameObject, "roleContainer");
                // The preview's controller has a single clip, idle.
                c.roleContainer.animatorController = new RuntimeAnimatorController(new AnimationClip { name = "idle" });
                // ls_roles and vectScale are filled in step, one entry per role config, each with
                // scale 1.
                foreach (RoleConfigModel role in Utils.roleConfigs.RoleConfigModels)
                {
                    c.roleContainer.ls_roles.Add(role.RoleID);
                    c.roleContainer.vectScale.Add(Vector3.one);
                }
                c.roleRotateController = shopChild<RoleRotateController>(c.gameObject, "roleRotate");
                c.roleRotateController.useClick = false;
                c.loading = shopChild<NGUIAniController>(c.gameObject, "loading");
                c.loading.gameObject.SetActive(false);
                // The motion, sound, atlas and pet loaders share the one loaders object.
                c.motionUtils = shopChild<MotionUtils>(c.gameObject, "loaders");
                c.soundUtils = c.motionUtils.gameObject.AddComponent<SoundUtils>();
                c.atlasUtils = c.motionUtils.gameObject.AddComponent<AtlasUtils>();
                c.petUtils = c.motionUtils.gameObject.AddComponent<ObjUtils>();
                c.petUtils.dirName = "pets";
            });
            info.Pc.gameObject.AddComponent<AudioSource>();
            // Any figure or pet the preview already holds is destroyed at once and its field
            // cleared, so the preview starts with neither.
            foreach (GameObject figure in new[] { info.Pc.myRole, info.Pc.pet })
            {
                if (figure != null)
                {
                    Object.DestroyImmediate(figure);
                }
            }
            info.Pc.myRole = null;
            info.Pc.pet = null;
            // Runs after Pc is set and the figures are cleared, so Fill sees those fields as left
            // here.
            wire.Fill(info);
            info.sprite_coin.spriteName = Flag.coinName;
            // The close button calls initMyself.
            Wire.OnClick(info.btn_close, info, "initMyself");
            return info;
        }

        /// <summary>A shop tab: the items of one category, each with its buy and add-to-cart buttons.</summary>
        private static ContentItemsController shopTab(Wire wire, GameObject panel, string name, string category, PreviewController pc)
        {
            ContentItemsController tab = shopPart<ContentItemsController>(wire, panel, name, c =>
            {
                c.category = category;
                c.previewController = pc;
            });
            // The grid moves under the scroll view, so it scrolls with it.
            tab.grid.transform.parent = tab.scrollView.transform;
            MerchandiseItem item = tab.mItemPrefab;
            item.name = "merchandise";
            // These bindings go on the prefab, so every item made from it has its own pay and
            // add-to-cart buttons.
            Wire.OnClick(item.btn_pay, item, "purchase");
            Wire.OnClick(shopButton(item.gameObject, "btn_addToMeccart"), item, "addToMeccart");
            return tab;
        }

        /// <summary>An item's details box, hidden until an item opens it.</summary>
        private static DmsMsgBox shopMsgBox(Wire wire, GameObject panel, string name, PreviewController pc)
        {
            DmsMsgBox box = shopPart<DmsMsgBox>(wire, panel, name, c =>
            {
                c.pc = pc;
                // All three role fields point to the preview's one MyGenerateRole, so dress, shop
                // and hall previews draw the same figure.
                c.pii = pc.playerInfoItem;
                c.dressMyGenerateRole = pc.mgRole;
                c.shopMyGenerateRole = pc.mgRole;
                c.hallMyGenerateRole = pc.mgRole;
            });
            // The box gets a 300 by 200 widget of its own.
            UIWidget widget = box.gameObject.AddComponent<UIWidget>();
            widget.width = 300;
            widget.height = 200;
            Wire.OnClick(box.btn_preview, box, "preview");
            Wire.OnClick(box.btn_use, box, "operateUse");
            Wire.OnClick(box.btn_purchaseOrRenewal, box, "merchandisePurchase");
            Wire.OnClick(box.btn_addToMecart, box, "addToMecart");
            Wire.OnClick(shopButton(box.gameObject, "btn_closeBox"), box, "hide");
            // Adds a label child under the use button.
            shopChild<UILabel>(box.btn_use.gameObject, "label");
            // The shadow moves out of the box and becomes a sibling of it under the panel, hidden
            // on its own.
            box.texture_shadow.transform.parent = panel.transform;
            box.texture_shadow.gameObject.SetActive(false);
            box.gameObject.SetActive(false);
            return box;
        }

        /// <summary>The cart on the UIRoot with its panel and rows; MerchandisePassController fills it with expired rentals.</summary>
        private static MeccartItemsController shopMeccart(Wire wire, GameObject uiRoot)
        {
            MeccartItemsController meccart = wire.Keep(uiRoot.AddComponent<MeccartItemsController>());
            meccart.meccartPanel = wire.Add<UIPanel>(uiRoot, "meccartPanel");
            GameObject panel = meccart.meccartPanel.gameObject;
            foreach (string field in new[] { "sprite_diamond", "sprite_coin", "label_diamon", "label_coin", "label_title", "scrollView", "mf" })
            {
                // Each named public field of MeccartItemsController gets a child of the field's
                // own type, named after the field; a name with no matching field makes GetField
                // return null and this line throw.
                typeof(MeccartItemsController).GetField(field).SetValue(meccart, wire.Add(typeof(MeccartItemsController).GetField(field).FieldType, panel, field));
            }
            // The grid goes under the scrollView child created in the loop above, so that field
            // must be in the list.
            meccart.grid = wire.Add<UIGrid>(meccart.scrollView.gameObject, "grid");
            // The pass controller sits on uiRoot and gets its mic field linked back to this cart.
            meccart.merchandisePassController = shopPart<MerchandisePassController>(wire, uiRoot, "merchandisePass", c => c.mic = meccart);
            wire.Fill(meccart);
            meccart.sprite_diamond.spriteName = Flag.zuanshiName;
            meccart.sprite_coin.spriteName = Flag.coinName;
            meccart.mf.dur = 0.5f;
            meccart.meccartItemPrefab.name = "meccartItem";
            // The prefab gets the remove button, so every cart row can leave the cart.
            shopMeccartRow(meccart.meccartItemPrefab, true);
            Wire.OnClick(shopButton(panel, "btn_purchaseMeccart"), meccart, "purchase");
            Wire.OnClick(shopButton(panel, "btn_closeMeccart"), meccart, "hideMeccartPanel");
            panel.SetActive(false);
            return meccart;
        }

        /// <summary>A cart row: more or fewer days (or cards), and out of the cart.</summary>
        private static void shopMeccartRow(MeccartItem row, bool removable)
        {
            Wire.OnClick(shopButton(row.gameObject, "btn_add"), row, "operateAdd");
            Wire.OnClick(shopButton(row.gameObject, "btn_minus"), row, "operateMinus");
            // Only cart rows can be removed; the single purchase row (shopPurchase) passes false.
            if (removable)
            {
                Wire.OnClick(shopButton(row.gameObject, "btn_remove"), row, "remove");
            }
        }

        /// <summary>The single-item purchase panel on the UIRoot, with its own row.</summary>
        private static void shopPurchase(Wire wire, GameObject uiRoot)
        {
            PurchaseController purchase = wire.Keep(uiRoot.AddComponent<PurchaseController>());
            purchase.purchasePanel = wire.Add<UIPanel>(uiRoot, "purchasePanel");
            GameObject panel = purchase.purchasePanel.gameObject;
            purchase.sprite_diamondOrCoin = wire.Add<UISprite>(panel, "sprite_diamondOrCoin");
            purchase.label_diamonOrCoin = wire.Add<UILabel>(panel, "label_diamonOrCoin");
            purchase.meccartItem = wire.Add<MeccartItem>(panel, "purchaseItem");
            wire.Fill(purchase);
            // Set up after Fill, with add and minus buttons but no remove.
            shopMeccartRow(purchase.meccartItem, false);
            Wire.OnClick(shopButton(panel, "btn_purchaseOne"), purchase, "purchase");
            Wire.OnClick(shopButton(panel, "btn_closePurchase"), purchase, "hidePurchasePanel");
            panel.SetActive(false);
        }

        /// <summary>
        /// The wardrobe on the UIRoot: a package a category (the owned items) with its slots of
        /// used content, the category toggles and the item box.
        /// </summary>
        private static ContentController shopWardrobe(Wire wire, GameObject uiRoot, PreviewController pc)
        {
            ContentController content = wire.Keep(uiRoot.AddComponent<ContentController>());
            content.contentPanel = wire.Add<UIPanel>(uiRoot, "contentPanel");
            GameObject panel = content.contentPanel.gameObject;
            // Four packages: dress uses the dress tabs as slots, pet has a single pet slot.
            content.dressPackage = shopPackage(wire, panel, "dressPackage", Flag.dressBeginToBuy, shopDressTabs);
            content.motionPackage = shopPackage(wire, panel, "motionPackage", Flag.motionBeginToBuy, shopMotionSlots);
            content.soundPackage = shopPackage(wire, panel, "soundPackage", Flag.soundBeginToBuy, shopSoundSlots);
            content.petPackage = shopPackage(wire, panel, "petPackage", Flag.petBeginToBuy, new[] { "pet" });
            content.usedItemMsgBox = shopMsgBox(wire, panel, "usedItemMsgBox", pc);
            // The three toggles and choose are parallel arrays: toggle i calls method i.
            UIToggle[] toggles = { content.dressToggle = wire.Add<UIToggle>(panel, "dressToggle"), content.motionToggle = wire.Add<UIToggle>(panel, "motionToggle"), content.soundToggle = wire.Add<UIToggle>(panel, "soundToggle") };
            string[] choose = { "setCurDressPackage", "setCurMotionPackage", "setCurSoundPackage" };
            for (int i = 0; i < toggles.Length; i++)
            {
                // Sharing group 11 makes the toggles exclusive, so only one package is selected at
                // a time.
                toggles[i].group = 11;
                toggles[i].onChange.Add(new EventDelegate(content, choose[i]));
            }
            // Set before Fill, so the dress package is the selected one from the start.
            content.dressToggle.value = true;
            wire.Fill(content);
            Wire.OnClick(shopButton(content.usedItemMsgBox.gameObject, "btn_unload"), content.usedItemMsgBox, "unload");
            Wire.OnClick(shopButton(panel, "btn_tidy"), content, "tidyPackage");
            UIButton close = shopButton(panel, "btn_closeWardrobe");
            Wire.OnClick(close, content, "hideContent");
            HallController hall = wire.Find<HallController>();
            // With the old hall present, closing also calls the hall's syncContent.
            if (hall != null)
            {
                Wire.OnClick(close, hall, "syncContent");
            }
            panel.SetActive(false);
            return content;
        }

        /// <summary>A package of owned items (a row of slots at a time) and its used content, one slot group a detail category.</summary>
        private static Package shopPackage(Wire wire, GameObject panel, string name, string category, string[] slots)
        {
            Package package = wire.Keep(shopChild<Package>(panel, name));
            UsedContentController used = wire.Keep(shopChild<UsedContentController>(package.gameObject, "used"));
            used.currentPackage = package;
            used.category = category;
            // Contents follows the order of slots; halfDress is an extra group named half, outside
            // that list.
            used.Contents = new List<UsedContent>();
            foreach (string slot in slots)
            {
                used.Contents.Add(shopUsedContent(wire, used.gameObject, slot));
            }
            used.halfDress = shopUsedContent(wire, used.gameObject, "half");
            package.curUsedContentController = used;
            package.scrollview = wire.Add<UIScrollView>(package.gameObject, "scrollview");
            package.grid = wire.Add<UIGrid>(package.scrollview.gameObject, "grid");
            // Runs after the used controller, scrollview and grid are linked.
            wire.Fill(package);
            PackageItem item = package.pdiPrefab;
            item.name = "packageItem";
            item.sprite_hasEquip.spriteName = "hasEquip";
            item.sprite_hasEquip.gameObject.SetActive(false);
            item.sprite_motion.gameObject.SetActive(false);
            item.btn_xufei.gameObject.SetActive(false);
            // The renew button starts hidden but is already bound on the prefab.
            Wire.OnClick(item.btn_xufei, item, "merchandisePurchase");
            return package;
        }

        /// <summary>One slot group of used content: its items (empty until equipped) and its random-outfit toggle.</summary>
        private static UsedContent shopUsedContent(Wire wire, GameObject parent, string category)
        {
            UsedContent slot = shopPart<UsedContent>(wire, parent, "used_" + category, c =>
            {
                c.category = category;
                c.ls_allItems = new List<UsedItem>();
            });
            // The random-outfit toggle is named random_<category>, e.g. random_hair.
            slot.toogle.name = "random_" + category;
            // Four item slots per group, named like hair_slot1 to hair_slot4, each with its used
            // and dress sprites hidden.
            for (int i = 1; i <= 4; i++)
            {
                UsedItem item = wire.Add<UsedItem>(slot.gameObject, category + "_slot" + i);
                item.sprite_used.spriteName = "used";
                item.sprite_used.gameObject.SetActive(false);
                item.sprite_dress.gameObject.SetActive(false);
                slot.ls_allItems.Add(item);
            }
            return slot;
        }

        /// <summary>The player's prop cards, opened from the shop.</summary>
        private static MyPropCardsController shopProps(Wire wire, GameObject panel)
        {
            MyPropCardsController props = wire.Add<MyPropCardsController>(panel, "myProps");
            // The card list moves under the props panel, and its grid under its scroll view.
            props.pcic.transform.parent = props.myProppanel.transform;
            props.pcic.grid.transform.parent = props.pcic.scrollview.transform;
            props.pcic.propCardItemPrefab.name = "propCard";
            // The open button sits on the shop panel; the close button sits inside the props
            // panel.
            Wire.OnClick(shopButton(panel, "btn_myProps"), props, "showMyProppanel");
            Wire.OnClick(shopButton(props.myProppanel.gameObject, "btn_closeProps"), props, "hideMyProppanel");
            props.myProppanel.gameObject.SetActive(false);
            return props;
        }

        /// <summary>The pay panel: one item a store product, which buys only on a phone that has the store.</summary>
        private static PayController shopPay(Wire wire, GameObject panel)
        {
            PayController pay = shopPart<PayController>(wire, panel, "pay", c => c.ls_payitems = new List<PayItem>());
            foreach (string id in shopPayItems)
            {
                // One PayItem per id, named after the id and carrying it in its id field.
                PayItem item = shopPart<PayItem>(wire, pay.payPanel.gameObject, id, c => c.id = id);
                pay.ls_payitems.Add(item);
            }
            // iapPay is given the same list object, so it sees exactly these items.
            pay.iapPay.ls_PayItem = pay.ls_payitems;
            // The store component starts disabled.
            pay.iapPay.enabled = false;
            Wire.OnClick(shopButton(panel, "btn_pay"), pay, "showPayPanel");
            Wire.OnClick(shopButton(pay.payPanel.gameObject, "btn_closePay"), pay, "hidePayPanel");
            pay.payPanel.gameObject.SetActive(false);
            return pay;
        }

        /// <summary>Component T on a new child, counted among the scene's objects; links sets the fields the scene links, the wire fills the rest.</summary>
        private static T shopPart<T>(Wire wire, GameObject parent, string name, Action<T> links) where T : Component
        {
            T c = wire.Keep(shopChild<T>(parent, name));
            // links runs before Fill, so the fields it sets are already in place when Fill runs; a
            // null links throws.
            links(c);
            wire.Fill(c);
            return c;
        }

        /// <summary>
        /// Creates a named child of parent and returns the component T added to it.
        /// </summary>
        private static T shopChild<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// A bare UIButton child; callers bind its click with Wire.OnClick.
        /// </summary>
        private static UIButton shopButton(GameObject parent, string name)
        {
            return shopChild<UIButton>(parent, name);
        }
    }
}
