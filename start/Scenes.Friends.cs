/*
 * Completes the hall's chat and friend panel after either controller set has been built.
 * hallFriends first finishes or makes the ChatController through hallChat, then hands that same
 * chat to hallFriendPanel, so the friend panel and the chat share one controller. hallChat makes
 * one tab per channel, each with an unread counter. It finishes the hall, room and private
 * channels with chatChannel and gives the same counters to the total on the show button. It then
 * points whichever in-room controller the set made at the new room channel, so this must run after
 * the set has made them.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// The hall's chat (hall, room and private channels with their unread counters) and its
        /// friend panel (friend list, search results, friend requests), for either set. The hall's
        /// controllers may have made some of these through their fields: they are completed.
        /// </summary>
        static partial void hallFriends(Wire wire, GameObject uiRoot)
        {
            // The chat must exist first, because the friend panel and its item list are given it.
            ChatController chat = hallChat(wire, uiRoot);
            hallFriendPanel(wire, uiRoot, chat);
        }

        private static ChatController hallChat(Wire wire, GameObject uiRoot)
        {
            // made by hand when the hall has none yet: filling its fields would make the other
            // set's in-room panel
            ChatController chat = wire.Find<ChatController>();
            if (chat == null)
            {
                GameObject go = new GameObject("chat");
                go.transform.parent = uiRoot.transform;
                chat = go.AddComponent<ChatController>();
                // Even a hand-made chat needs its panel, since every tab and channel below is
                // parented under chatPanel.
                chat.chatPanel = wire.Add<UIPanel>(go, "chatPanel");
            }
            GameObject panel = chat.chatPanel.gameObject;
            // The hall channel the set made is reused, and room and private get null so
            // chatChannel adds new ones. After hallChatPanel all three fields held one shared
            // channel; after this only the hall field still holds it.
            ChatSendController made = chat.hallChatSendController;
            // Tabs are made first so each channel can take its counter; counters follow the hall,
            // room, private order of the three calls below.
            NoLookController[] counters = { chatTab(wire, chat, "hallChat", "toHallChat"), chatTab(wire, chat, "roomChat", "toRoomChat"), chatTab(wire, chat, "privateChat", "toPrivateChat") };
            chat.hallChatSendController = chatChannel(wire, chat, made, "hallChat", counters[0]);
            chat.roomChatSendController = chatChannel(wire, chat, null, "roomChat", counters[1]);
            chat.privateChatSendController = chatChannel(wire, chat, null, "privateChat", counters[2]);
            // Only the private channel gets this hook: changing its friend popup calls
            // reChooseItem on that channel.
            UIPopupList friendList = chat.privateChatSendController.popupList_friend;
            friendList.onChange.Add(new EventDelegate(chat.privateChatSendController, "reChooseItem"));
            Wire.OnClick(wire.Add<UIButton>(panel, "btn_hideChat"), chat, "hideChat");

            UIButton show = wire.Add<UIButton>(uiRoot, "btn_showChat");
            Wire.OnClick(show, chat, "showChat");
            // The total on the show button gets the very counter objects the channels hold, so
            // both refer to one counter per channel.
            TotalNoLookController total = wire.Add<TotalNoLookController>(show.gameObject, "totalNoLook");
            total.label_num.gameObject.name = "label_totalNoLook";
            total.ls_nlcs.AddRange(counters);

            // the in-room panel of the hall's set talks to the room channel
            InRoomController inRoom = wire.Find<InRoomController>();
            if (inRoom != null)
            {
                // The links run both ways, and roomChatController is replaced: for the old set it
                // was still the shared channel, which is no longer chat.roomChatSendController.
                chat.inRoomController = inRoom;
                inRoom.chatController = chat;
                inRoom.roomChatController = chat.roomChatSendController;
            }
            // The two finds are independent; buildHall builds only one set, so only the controller
            // of that set can be found here.
            NewInRoomController newInRoom = wire.Find<NewInRoomController>();
            if (newInRoom != null)
            {
                chat.newInRoomController = newInRoom;
                newInRoom.chatController = chat;
                newInRoom.roomChatController = chat.roomChatSendController;
            }
            return chat;
        }

        // a channel's tab: shows the channel, and its unread counter
        private static NoLookController chatTab(Wire wire, ChatController chat, string name, string method)
        {
            // Named from the channel, for example btn_roomChat, and its click calls the given
            // method, for example toRoomChat.
            UIButton tab = wire.Add<UIButton>(chat.chatPanel.gameObject, "btn_" + name);
            Wire.OnClick(tab, chat, method);
            // The counter is a child of its tab, so it shows and hides with the tab; its label
            // becomes, for example, label_roomChatNoLook.
            NoLookController counter = wire.Add<NoLookController>(tab.gameObject, name + "NoLook");
            counter.label_num.gameObject.name = "label_" + name + "NoLook";
            return counter;
        }

        // a channel: its lines, its input (sent on submit or with its button)
        private static ChatSendController chatChannel(Wire wire, ChatController chat, ChatSendController made, string name, NoLookController counter)
        {
            // A passed-in channel is reused and then renamed; otherwise a new one is added under
            // the chat panel with that name.
            ChatSendController csc = made ?? wire.Add<ChatSendController>(chat.chatPanel.gameObject, name);
            csc.gameObject.name = name;
            // Reparenting puts even a reused channel directly under the chat panel.
            csc.transform.parent = chat.chatPanel.transform;
            csc.chatController = chat;
            // A counter the channel holds as its own child is destroyed, so the only counter left
            // is the tab's. A counter elsewhere is left in place and just unlinked.
            if (csc.noLookController != null && csc.noLookController.transform.parent == csc.transform)
            {
                Object.DestroyImmediate(csc.noLookController.gameObject);
            }
            csc.noLookController = counter;
            // The message grid goes inside the scroll view so the lines scroll with it.
            csc.grid_msg.transform.parent = csc.scrollview_msg.transform;
            csc.label_msgPrefab.gameObject.name = "label_msg";
            // Submitting the input and clicking btn_send both call send, so the two ways of
            // sending share one path.
            csc.input_msg.onSubmit.Add(new EventDelegate(csc, "send"));
            Wire.OnClick(wire.Add<UIButton>(csc.gameObject, "btn_send"), csc, "send");
            return csc;
        }

        private static void hallFriendPanel(Wire wire, GameObject uiRoot, ChatController chat)
        {
            // Reuses a MyFriendController the set made, or adds one on the UI root.
            MyFriendController friends = wire.Find<MyFriendController>() ?? wire.Add<MyFriendController>(uiRoot, "myFriend");
            FriendItemsController items = friends.friendItemsController;
            Transform panel = friends.friendPanel.transform;
            // The panel and its item list both hold the chat returned by hallChat.
            friends.chatController = chat;
            items.chatController = chat;
            // The name label, the search field and button, and the item list move under the friend
            // panel, so they show and hide with it.
            friends.label_myName.transform.parent = panel;
            friends.input_searchFriend.transform.parent = panel;
            friends.btn_searchFriend.transform.parent = panel;
            items.transform.parent = panel;
            Wire.OnClick(friends.btn_searchFriend, friends, "search");
            Wire.OnClick(wire.Add<UIButton>(panel.gameObject, "btn_closeFriend"), friends, "hideMyFriend");
            Wire.OnClick(wire.Add<UIButton>(uiRoot, "btn_friend"), friends, "showMyFriend");
            // The my-friends button switches the list to friend mode through a lambda, not a named
            // method.
            wire.Add<UIButton>(panel.gameObject, "btn_myFriends").onClick.Add(new EventDelegate(() => items.MShowMode = FriendItemsController.ShowMode.Friend));

            // Each grid sits in its own scroll view; the search results start hidden, so the
            // friend list is what shows first.
            items.uiGridFriend.transform.parent = items.scrollviewFriend.transform;
            items.uiGridSearchPlayer.transform.parent = items.scrollviewSearchPlayer.transform;
            items.scrollviewSearchPlayer.gameObject.SetActive(false);

            // The item prefab is set up once here: its active sprite starts off, and its three
            // buttons call the item's own methods.
            FriendItem item = items.friendItemPrefab;
            item.gameObject.name = "friendItem";
            item.sprite_active.gameObject.SetActive(false);
            Wire.OnClick(item.btn_addFriend, item, "addFriend");
            Wire.OnClick(item.btn_delFriend, item, "delFriend");
            Wire.OnClick(item.btn_invite, item, "inviteFriend");
            // The panel starts hidden; btn_friend on the root calls showMyFriend.
            panel.gameObject.SetActive(false);
        }
    }
}
