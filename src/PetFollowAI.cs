/*
 * Makes a pet trail a followed object. init places it at target plus offset and derives a distance
 * band. Update switches to walking beyond maxdistance, lerps toward target plus offset while
 * walking, and switches to idle within mindistance.
 */
using UnityEngine;
using System;

public class PetFollowAI : MonoBehaviour
{
	public GameObject followobj;
	
	public float speed = 0.5f;
	
	private Animation animation;
	
	public aniState maniState = aniState.idle;
	
	private int stateHashID;
	
	public Vector3 offset;

	private bool isidle = false;
	
	public float maxdistance;

	private float tmpDistance;

	Vector3 wantpos;

	public float mindistance;
	
	void Start ()
	{
		animation = GetComponent<Animation>();

	}
	void Update ()
	{
		if(maniState == aniState.walk)
		{
			// While walking, the pet faces the same direction as the followed object.
			transform.forward = followobj.transform.forward;
		}

		tmpDistance = Vector3.Distance (transform.position, followobj.transform.position);
		if(tmpDistance > maxdistance)
		{
			playWalk ();
		}
		
		if(maniState == aniState.walk)
		{
			wantpos = followobj.transform.position + offset;
			// The lerp factor is deltaTime * speed; with speed 0.5 at 60 fps that is about 0.8% of
			// the gap per frame.
			transform.position = Vector3.Lerp (transform.position,wantpos,Time.deltaTime*speed);
		}

		if (tmpDistance <= mindistance) {

			playIdle ();

		}

	}

	public void init (GameObject followobj, Vector3 offset)
	{
		this.followobj = followobj;

		this.offset = offset;

		transform.position = followobj.transform.position + offset;
		
		// Offset length rounded up: a length of 1.3 gives mindistance 2 and maxdistance 2.2, and
		// the 0.2 gap keeps the state from flipping every frame.
		mindistance = (float)Math.Ceiling (offset.magnitude);
		
		maxdistance = mindistance + 0.2f;

		maniState = aniState.idle;

	}
	void playWalk ()
	{

		// wantedWalk is treated as already walking, so no crossfade happens.
		if (maniState == aniState.wantedWalk || maniState == aniState.walk)
		{
			return;
		}

		animation.CrossFade ("walk");
		maniState = aniState.walk;
		Debug.Log ("maniState = aniState.walk");
	}
	
	void playIdle ()
	{
		if (maniState == aniState.idle)
			return;


		animation.CrossFade ("idle");

		maniState = aniState.idle;
		Debug.Log ("maniState = aniState.idle");
		
	}
	
	public enum aniState
	{
		idle,walk,wantedWalk
	}
}
