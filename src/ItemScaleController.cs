/*
 * Computes once at Start the scale change per unit of x distance between ori and dest, which
 * ItemScale reads as factor.
 */
using UnityEngine;

public class ItemScaleController : MonoBehaviour
{

    public Transform dest;

    public Transform ori;

    public float factor;

	void Start ()
    {
        float disX = this.dest.transform.position.x - this.ori.transform.position.x;

        float disScale = this.dest.transform.localScale.x - this.ori.transform.localScale.x;

        factor = Mathf.Abs(disScale / disX);

	}
    
}
