/*
 * Lets the player tap a target for a prop card. beginDetect maps the card's target type to a
 * layer, and while active each press raycasts from the main camera against that layer. A miss
 * raises notHitTargetEvent at once. A hit raises hitTargetEvent on release only if the pointer
 * moved less than offset pixels on both axes.
 */
using UnityEngine;
using System;

public class RayCastUtils : MonoBehaviour 
{
	public int offset = 30;
	
	private int mLayer;
	
	private bool isBegin = false;
	
	public RaycastHit hit;

	public event EventHandler<RayCastEventArgs> hitTargetEvent; 

	public event EventHandler<RayCastEventArgs> notHitTargetEvent; 

	PropCardConfigModel pccm;

	private string curLayer;

	bool isdectet = false;
	Vector2 orginHitPos;

	public void beginDetect (PropCardConfigModel pccm)
	{
		this.pccm = pccm;
		switch (pccm.MTargetType) {
		case "other":
			curLayer = "otherrole";
			break;
		case "road":
			curLayer = "way";
			break;
		case "myself":
			curLayer = "myrole";
			break;
		// Unknown target types leave curLayer unchanged from earlier calls.
		default:
			break;
		}

		mLayer = LayerMask.NameToLayer(curLayer);

		isBegin = true;
	}

	public void stopDetect ()
	{
		isBegin = false;
	}


	void Update ()
	{
		if(!isBegin) return;
		
		if(Input.GetMouseButtonDown(0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Only that layer's bit is set; layer 9 gives 512.
			LayerMask mask = 1 << mLayer;
			
			if ( Physics.Raycast(ray,out hit,float.PositiveInfinity , mask) )
			{
				isdectet = true;
				orginHitPos = Input.mousePosition;
				return;
			}
			else
			{
				if(null != notHitTargetEvent)
				{
					notHitTargetEvent(this,new RayCastEventArgs{pccm = pccm});
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0)) 
		{
			// Releases whose press did not hit are ignored.
			if(!isdectet) return;

			isdectet = false;
			Vector2 endpos = Input.mousePosition;

			if(Mathf.Abs(endpos.x - orginHitPos.x) < offset && Mathf.Abs(endpos.y - orginHitPos.y) < offset)
			{
				if(null != hitTargetEvent)
				{
					// Uses the hit stored at press time, not a new raycast.
					hitTargetEvent(this,new RayCastEventArgs{pccm = pccm, hitObj = hit.collider.gameObject});
				}
			}
		}
	}
}
