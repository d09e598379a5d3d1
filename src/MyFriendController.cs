/*
 * Drives the friend panel. On Awake it subscribes to add-friend and name-change events, registers
 * handlers for friend-related server messages, requests the friend list and the pending offline
 * requests, and shows the player's name. Replies are deserialized with protobuf and passed to
 * friendItemsController for the list and to chatController for the private chat targets. Incoming
 * friend requests are shown one at a time in a message box, and each answer sends a reply and then
 * pulls the next request.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;
using System.IO;
using TcpLabCommon;

public class MyFriendController : MonoBehaviour {

	public UIPanel friendPanel;

	public UILabel label_myName;

	public UIInput input_searchFriend;

	public UIButton btn_searchFriend;

	public FriendItemsController friendItemsController;

	public ChatController chatController;

	private bool isOperateAddFriend;

	void Awake() {
		AddFriendController.getInstance().addFriendEvent += MyFriendController_addFriendEvent;
		GlobalController.instance.nameChangedEvent += instance_nameChangedEvent;
        
		NetManager.getInstance().registMsg (MSGType.MSGResSearchFriend, onMSGResSearchFriend);
		NetManager.getInstance().registMsg (MSGType.MSGResAddFriend, onMSGResAddFriend);
		NetManager.getInstance().registMsg (MSGType.MSGReqDelFriend, onMSGReqDelFriend);
		NetManager.getInstance().registMsg (MSGType.MSGResMyFriend, onMSGResMyFriend);
		NetManager.getInstance().registMsg (MSGType.MSGUpdateMyFriend, onMSGUpdateMyFriend);
		NetManager.getInstance().registMsg (MSGType.MSGResUpdateFriendOL, onMSGResUpdateFriendOL);


		// These requests go out at Awake; the replies arrive later through the handlers registered
		// above.
		updateAllMyFriend ();
		updateAllReqOffLineFriend ();
		init ();
	}

	void OnDestroy() {
		AddFriendController.getInstance().addFriendEvent -= MyFriendController_addFriendEvent;
		GlobalController.instance.nameChangedEvent -= instance_nameChangedEvent;


	}

	void instance_nameChangedEvent (object sender, EventArgs e)
	{
		init ();
	}

	public void updateAllMyFriend () {
		MSGSend.sendMSGReqMyFriend ();
	}

	public void updateAllReqOffLineFriend () {
		MSGSend.sendMSGReqOffLineFriend ();
	}

	void MyFriendController_addFriendEvent (object sender, EventArgs e)
	{
		operateAddFriend ();
	}

	/// <summary>
	/// isOperateAddFriend keeps only one message box open. A request that arrives meanwhile stays
	/// with AddFriendController until the current box is answered, because each answer clears the
	/// flag and calls this method again. A null from getMsgReqFriend clears the flag and shows
	/// nothing.
	/// </summary>
	private void operateAddFriend () {
		if (isOperateAddFriend ) {
			return;
		}
		isOperateAddFriend = true;
		MSGReqAddFriend msg = AddFriendController.getInstance().getMsgReqFriend ();
		if (msg == null) {
			isOperateAddFriend = false;
			return;
		}
		string msgBoxInfo = string.Format("{0} {1}", msg.rolePlayerInfo.Name, Flag.reqAddUFriend);
		GlobalController.instance.msgBoxUtils.show (() => {
			// Accepting sends the acceptance, then adds the requester to the friend list and to
			// the private chat list.
			MSGSend.sendMSGResAddFriend(msg.rolePlayerInfo.PlayerID, msg.rolePlayerInfo.RoleID, true);
			friendItemsController.addAFriend(msg.rolePlayerInfo);
			chatController.addAFriendToPrivateList(msg.rolePlayerInfo);
			isOperateAddFriend = false;
			operateAddFriend();
		}, () => {
			// Declining only sends the refusal.
			MSGSend.sendMSGResAddFriend(msg.rolePlayerInfo.PlayerID, msg.rolePlayerInfo.RoleID, false);
			isOperateAddFriend = false;
			operateAddFriend();
		},msgBoxInfo);
	}

	void onMSGUpdateMyFriend (object obj)
	{
		// The using block disposes the incoming stream once it has been deserialized.
		using (MemoryStream ms = ((MemoryStream)obj)) {
			MSGUpdateMyFriend msg = Serializer.Deserialize<MSGUpdateMyFriend> (ms);
			foreach (KeyValuePair<string, FriendUpdateInfo> kv in msg.dic_friends) {
				updateOnLine (kv.Value.playerId, kv.Value.roleId, kv.Value.isOnline);
			}
		}
	}

	/// <summary>
	/// Sets the friend's online state in the list, then reads back the stored info and adds or
	/// removes that friend from the private chat list according to IsOnline. It returns that info.
	/// </summary>
	public RolePlayerInfo updateOnLine (string playerId, string roleId, bool isOnline) {

		friendItemsController.updateOnLine (playerId, roleId, isOnline);
		RolePlayerInfo friendInfo = friendItemsController.getRolePlayerInfoById (playerId, roleId);
		if (friendInfo.IsOnline) {
			chatController.addAFriendToPrivateList(friendInfo);
		} else {
			chatController.removeAFriendFromPrivateList(friendInfo);
		}

		return friendInfo;
	}


	void onMSGResMyFriend (object obj)
	{
		using (MemoryStream ms = ((MemoryStream)obj)) {
			MSGResMyFriend msg = Serializer.Deserialize<MSGResMyFriend> (ms);

			// Only a "SUCCESS" flag replaces the friend list and the chat friend list; any other
			// flag is only logged.
			if (msg.msgFlag == "SUCCESS") {
				friendItemsController.updateFriendItems (msg.rolePlayerInfo);
				chatController.updateMyFriend (msg.rolePlayerInfo);
			} else {
				Debug.Log(msg.msgFlag);
			}
		}
	}

	void onMSGReqDelFriend (object obj)
	{
		using (MemoryStream ms = ((MemoryStream)obj)) {
			MSGReqDelFriend msg = Serializer.Deserialize<MSGReqDelFriend> (ms);
			friendItemsController.delAFriend (msg.myPlayerId, msg.myRoleId);
			chatController.removeAFriend(msg.myPlayerId, msg.myRoleId);
		}
	}

	void onMSGResUpdateFriendOL (object obj)
	{
		using (MemoryStream ms = ((MemoryStream)obj)) {
			MSGResUpdateFriendOL msg = Serializer.Deserialize<MSGResUpdateFriendOL> (ms);
			updateOnLine (msg.playerId, msg.roleId, msg.isOnline);
		}
	}


	void onMSGResAddFriend (object obj)
	{
		using (MemoryStream ms = ((MemoryStream)obj)) {
			MSGResAddFriend msg = Serializer.Deserialize<MSGResAddFriend> (ms);
			// On agreement, the player moves from the search results to the friend list, joins the
			// private chat list, and the view switches to friend mode. A refusal changes nothing.
			if (msg.isAgree) {
				friendItemsController.addAFriend(msg.rolePlayerInfo);
				friendItemsController.delASearchFriend(msg.rolePlayerInfo.PlayerID, msg.rolePlayerInfo.RoleID);
				friendItemsController.updateMode();
				chatController.addAFriendToPrivateList(msg.rolePlayerInfo);
				friendItemsController.MShowMode = FriendItemsController.ShowMode.Friend;
			}
		}
	}

	void onMSGResSearchFriend (object obj)
	{
		// The search button, disabled by search, is re-enabled on every reply, whether it
		// succeeded or not.
		btn_searchFriend.isEnabled = true;
		using (MemoryStream ms = ((MemoryStream)obj)) {
			MSGResSearchFriend msg = Serializer.Deserialize<MSGResSearchFriend> (ms);
			if (msg.msgFlag == "SUCCESS") {
				friendItemsController.initSearchPlayers(msg.rolePlayerInfo);
			} else {
				// On failure the view returns to friend mode, the search results are cleared, and
				// the flag text is shown as a tooltip.
				friendItemsController.MShowMode = FriendItemsController.ShowMode.Friend;
				friendItemsController.clearSearchPlayers();
				MyUIToolTip.Show(msg.msgFlag);
			}
		}
	}

	private void init () {
		label_myName.text = GlobalController.rolePlayerInfo.Name;
	}

	public void search () {
		// Names failing isMatchName are rejected. A player whose trimmed name is already in the
		// search results is not searched again.
		if (!Utils.isMatchName(input_searchFriend.value)) {
			MyUIToolTip.Show(Flag.nameIsWrong);
			friendItemsController.MShowMode = FriendItemsController.ShowMode.Friend;
			return;
		}

		foreach (FriendItem item in friendItemsController.uiGridSearchPlayer.GetComponentsInChildren<FriendItem>()) {
			if (item.rolePlayerInfo.Name.Trim() == input_searchFriend.value.Trim()) {
				MyUIToolTip.Show(Flag.hasContainsPlayer);
				return;
			}
		}
		// The button stays disabled until onMSGResSearchFriend handles the reply.
		btn_searchFriend.isEnabled = false;
		MSGSend.sendMSGReqSearchFriend (input_searchFriend.value.Trim());
		friendItemsController.MShowMode = FriendItemsController.ShowMode.SearchPlayer;
	}

	public void showMyFriend () {
		friendPanel.gameObject.SetActive(true);
	}

	public void hideMyFriend () {
		friendPanel.gameObject.SetActive(false);
	}
}
