/*
 * Each time it is enabled, snaps the object to x and y zero, keeping its z.
 */
using UnityEngine;

public class LockPosition : MonoBehaviour {

    private void OnEnable() {
        transform.position = new Vector3(0, 0, transform.position.z);
    }
}
