/*
 * Each frame places this object at the target's x and z plus the offsets, keeping its own height.
 */
using UnityEngine;

public class testmyFollow : MonoBehaviour {

	public UnityEngine.Transform target;
    public float offsetX;
    public float offsetZ;
    void Update()
    {
        gameObject.transform.position = new Vector3(target.position.x + offsetX, gameObject.transform.position.y, target.position.z + offsetZ);
    }
}
