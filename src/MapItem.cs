/*
 * Shows one map's name, description and picture, plus a counter the player raises or lowers
 * between zero and a maximum chosen by the hall's battle mode. The cost label is refreshed on
 * every change. init must run first, since the counter methods read mapConfigModel.
 */
using UnityEngine;

public class MapItem : MonoBehaviour {

	public UILabel label_name;

	public UILabel label_des;

	public UILabel label_needMoney;

	public UILabel label_needGameNum;

	public UILabel label_maxNum;

	public UILabel label_curNum;

	public UIButton btn_add;

	public UIButton btn_minus;

	public int maxNum;

	public int curNum;

	public UISprite sprite_map;

	public MapConfigModel mapConfigModel;

	private MapItemsController mmapItemsController;

	/// <summary>
	/// Finds the parent MapItemsController on first access and caches it.
	/// </summary>
	public MapItemsController MmapItemsController {
		get {
			if (mmapItemsController == null) {
				mmapItemsController = GetComponentInParent<MapItemsController>();
			}
			return mmapItemsController;
		}
	}

	private bool isSelect;

	public bool IsSelect {
		get {
			return isSelect;
		}
		set {
			isSelect = value;
		}
	}

	public void init(MapConfigModel mapConfigModel) {
		this.mapConfigModel = mapConfigModel;

		sprite_map.atlas = Utils.mapAltas;
		sprite_map.spriteName = mapConfigModel.Pic_Name;

		// The bracketed hex prefix is an NGUI colour tag applied to the name.
		label_name.text = "[FFD700]"+mapConfigModel.Name;
		label_des.text = Utils.getFormatMapDes(mapConfigModel.Description,mapConfigModel.Step);
		initMaxNum();
		IsSelect = false;
	}

	public void initMaxNum() {
		curNum = 0;
		// Single battle mode uses MaxSingleTS and any other mode uses MaxMultiTS. Resetting curNum
		// to 0 first keeps the count within the new maximum.
		maxNum = Utils.getUIRoot().GetComponent<HallController>().curBattleMode == Room.BattleMode.Single ? mapConfigModel.MaxSingleTS : mapConfigModel.MaxMultiTS;
		label_maxNum.text = Utils.getFormatMapMaxTSNum(maxNum);
		initCurNum();
	}

	private void initCurNum() {
		label_curNum.text = curNum + string.Empty;
		int needMoney = GameConfig.getNeedMoneyByTNum(mapConfigModel.Step, curNum);
		label_needMoney.text = Utils.getFormatMapNeedCoin(needMoney);
	}

	public void add() {
		if (curNum >= maxNum) {
			return;
		}

		// The price is checked for the count after the increment: with curNum 2, the price for 3
		// is compared with the player's money, and the count stays unchanged if it is short.
		int needMoney = GameConfig.getNeedMoneyByTNum(mapConfigModel.Step, curNum+1);
		if (GlobalController.myInfo.Money < needMoney) {
			MyUIToolTip.Show("刮刮币需要 " + needMoney);
			return;
		}
		curNum += 1;
		initCurNum();
	}

	public void minus() {
		if (curNum <= 0) {
			return;
		}
		curNum -= 1;
		initCurNum();
	}

	/// <summary>
	/// Returns the sprite's pixel width, which MapItemsController uses as the distance of one
	/// scroll step.
	/// </summary>
	public int getMapSize() {
		return sprite_map.width;
	}
}
