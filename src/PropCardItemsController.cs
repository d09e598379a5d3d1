/*
 * Keeps one PropCardItem per prop id under a grid, merging added counts into an existing card and
 * dropping cards whose count reaches zero. init fills the grid from the player's prop dictionary
 * and refreshes the layout once at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TcpLabCommon;

public class PropCardItemsController : MonoBehaviour {

	public PropCardItem propCardItemPrefab;

	public UIGrid grid;

	public UIScrollView scrollview;

	public List<PropCardItem> ls_allProps = new List<PropCardItem>();

	public void addItem (PropCardConfigModel propCardConfigModel, int num, bool isRefresh) {
		if (propCardConfigModel == null) {
			return;
		}
		// Matching by config Id merges a repeated add into the existing card.
		PropCardItem existPropItem = ls_allProps.Where(item => item.propCardConfigModel.Id == propCardConfigModel.Id).FirstOrDefault();
		if (existPropItem != null) {
			existPropItem.updateNumber(num);
		} else {
			PropCardItem newPropCardItem = NGUITools.AddChild(grid.gameObject, propCardItemPrefab.gameObject).GetComponent<PropCardItem>();
			newPropCardItem.init(propCardConfigModel, num);
			ls_allProps.Add(newPropCardItem);
		}
		// Passing false lets bulk adds skip the relayout until the end, as init does.
		if (isRefresh) {
			refresh();
		}
	}

	/// <summary>
	/// A propid not in the config gives a null model to the other overload, which adds nothing.
	/// </summary>
	public void addItem (string propid, int num, bool isRefresh) {
		PropCardConfigModel propCardConfigModel = Utils.propCardConfigs.PropCardConfigModels.Where(item => item.Id == propid).FirstOrDefault();
		addItem (propCardConfigModel, num, isRefresh);
	}

	public void removeItem (string propid, int num) {
		PropCardItem existItem = ls_allProps.Where(item => item.propCardConfigModel.Id == propid).FirstOrDefault();
		// An id with no card leaves existItem null, and the Contains check then skips the removal.
		if (ls_allProps.Contains(existItem)) {
			// The card destroys itself at zero or below; removing it from the list keeps later
			// lookups off the destroyed object.
			if (existItem.remove(num) <= 0) {
				ls_allProps.Remove(existItem);
			}
			refresh();
		}
	}

	private void refresh () {
		grid.Reposition();
		scrollview.ResetPosition();
	}

	public void init() {
        // Without a prop dictionary, no cards are added.
        if (GlobalController.myInfo.Dic_allProps == null)
        {
			return;
		}
		foreach (KeyValuePair<string,int> item in GlobalController.myInfo.Dic_allProps) {
			// A prop id with no matching config gives null, which addItem skips.
			PropCardConfigModel propCardConfigModel = Utils.propCardConfigs.PropCardConfigModels.Where(item2 => item2.Id == item.Key).FirstOrDefault();
			addItem(propCardConfigModel, item.Value, false);
		}
		refresh();
	}
}
