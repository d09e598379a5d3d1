/*
 * A clickable card that shows its number as a texture. In the Ordering state, a click disables the
 * collider, sets the state to Ordered, plays the rotation tween, and sends the number once the
 * tween's duration has passed.
 */
using UnityEngine;
using System.Collections;

public class OrderCard : MonoBehaviour
{

	public UITexture texture_num;

	public int number = 1;

	private GameManager mGameManager;
	
	public GameManager MGameManager
	{
		get
		{
			if(mGameManager == null)
			{
				mGameManager = GameObject.FindGameObjectWithTag(Tags.gameManagerName).GetComponent<GameManager>();
			}
			return mGameManager;
		}
	}
	
	/// <summary>
	/// Must run before a click so that number and texture match.
	/// </summary>
	public void init (int number)
	{
		this.number = number;
		texture_num.mainTexture = GlobalController.getNumTextureByNum(number);
	}

	void OnClick ()
	{
		if(MGameManager.MState != GameManager.State.Ordering) return;

		GetComponent<Collider>().enabled = false;
		
		MGameManager.MState = GameManager.State.Ordered;
		
		TweenRotation tw = gameObject.GetComponent<TweenRotation>();
		
		tw.PlayForward();
		
		StartCoroutine(delaySendMSGOrder(tw.duration));
	}
	
	IEnumerator delaySendMSGOrder (float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		MSGSend.sendMSGOrder(number);
	}
}
