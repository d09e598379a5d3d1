/*
 * After all Update calls each frame, pins the object unrotated at its parent's x and z, at height
 * 0.12.
 */
using UnityEngine;

public class LockRotate : MonoBehaviour {

    private void LateUpdate() {
        transform.localPosition = Vector3.zero;
        transform.rotation = Quaternion.identity;
        transform.position = new Vector3(transform.position.x, 0.12f, transform.position.z);
    }
}
