/*
 * Moves a confirm button next to a chosen scratch card, and on click during the Ordering state
 * sends that card's number through MSGSend; in ScratchCarding the click does nothing.
 */
using UnityEngine;

/// <summary>
/// 点击这个按钮确定选择某个卡片
/// </summary>
public class BtnConfirmController : MonoBehaviour {

	private ScratchCard scratchCard;

	public Vector2 offset = new Vector2(0,290);

	private GameManager mGameManager;
	public GameManager MGameManager{
		get{
			if(mGameManager == null){
				// Found by tag on first access and cached.
				mGameManager = GameObject.FindGameObjectWithTag(Tags.gameManagerName).GetComponent<GameManager> ();
			}
			return mGameManager;
		}
	}

	public void showWithScratchCard(ScratchCard scratchCard){
		this.scratchCard = scratchCard;

		// With the default offset (0,290) the button sits 290 world units above the card.
		transform.position = new Vector3 (scratchCard.transform.position.x + offset.x, scratchCard.transform.position.y + offset.y);
		gameObject.SetActive (true);
	}

	public void hide(){
		gameObject.SetActive (false);
	}

	void OnClick(){
		if (MGameManager.MState == GameManager.State.Ordering) {
			// Expects showWithScratchCard to have stored the card first.
			MSGSend.sendMSGOrder(scratchCard.number);	
		} else if (MGameManager.MState == GameManager.State.ScratchCarding) {
			return;
		}
	}

}
