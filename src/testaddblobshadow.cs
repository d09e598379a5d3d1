using UnityEngine;

/// <summary>
/// Places a blob shadow on the side of the target away from a simulated light.
/// </summary>
public class testaddblobshadow : MonoBehaviour {



    public GameObject blobshadow;

    public Transform headpos;

    public Transform targetpos;

    /// <summary>
    /// 模拟近似光源位置
    /// </summary>
    public Transform lightTranform;
    /// <summary>
    /// 方向
    /// </summary>
    Vector3 dir;

    Vector3 destpos;

    public int scale; 


	// Use this for initialization
	void Start () {
        // Midpoint between the target and the head, e.g. target y=0 and head y=2 give y=1.
        destpos = targetpos.position + (headpos.position - targetpos.position) * 0.5f;
            
        
        // Computed once, so moving the light after Start does not change the shadow direction.
        dir =  (destpos - lightTranform.position).normalized;  
	}
	
	// Update is called once per frame
	void Update () {

        // Offset is away from the light, scaled by whole units; scale 0 puts the shadow
        // on the target.
        blobshadow.transform.position = targetpos.position + dir * scale;

        // Faces the shadow back toward the target so its plane points at the character.
        blobshadow.transform.LookAt(targetpos);

         
    }
}
