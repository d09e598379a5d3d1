/*
 * Shows one prop card from its config, with the count in a "name*count" label. updateNumber(int)
 * adds to the count, while remove subtracts and destroys the card at zero or below.
 */
using UnityEngine;

public class PropCardItem : MonoBehaviour {

	public UILabel label_namenumber;

	public UILabel label_target;

	public UILabel label_range;

	public UILabel label_description;

	public UISprite sprite_prop;

	public PropCardConfigModel propCardConfigModel;

	private int num;

	public void init (PropCardConfigModel propCardConfigModel, int num) {
		this.propCardConfigModel = propCardConfigModel;
		this.num = num;
		label_namenumber.text = string.Format("{0}*{1}",propCardConfigModel.Name, num);
		label_target.text = Utils.getTargetName(propCardConfigModel.MTargetType);
		label_range.text = propCardConfigModel.Range+string.Empty;
		label_description.text = propCardConfigModel.Description;
		sprite_prop.atlas = Utils.propAltas;
		sprite_prop.spriteName = propCardConfigModel.PicName;
	}

	public void updateNumber (int number) {
		// A negative number lowers the count, but unlike remove this never destroys the card.
		num += number;
		label_namenumber.text = string.Format("{0}*{1}",propCardConfigModel.Name,num);
	}

	private void updateNumber () {
		label_namenumber.text = string.Format("{0}*{1}",propCardConfigModel.Name, num);
	}

	/// <summary>
	/// Returns the remaining count so the caller can drop the card from its list. Example: 3 minus
	/// 5 gives -2, the object is destroyed and -2 is returned.
	/// </summary>
	public int remove(int number) {
		num -= number;
		if (num <= 0) {
			Destroy(gameObject);
		} else {
			updateNumber();
		}
		return num;
	}

}
