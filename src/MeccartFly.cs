/*
 * Plays a fly-to-cart effect: a copy of the source object moves to meccartObg while shrinking to
 * zero, and is destroyed after dur seconds.
 */
using UnityEngine;

public class MeccartFly : MonoBehaviour {
    public GameObject meccartObg;
    public float dur;

	public void startMeccartAni(GameObject origin) {
        GameObject obj = NGUITools.AddChild(gameObject, origin);
        obj.transform.position = origin.transform.position;
        TweenPosition.Begin(obj, dur, meccartObg.transform.position, true);
        TweenScale.Begin(obj, dur, Vector3.zero);
        Destroy(obj, dur);
    }
}
