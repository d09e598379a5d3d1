/*
 * Turns the object to face the main camera every frame.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{

    void Update()
    {
        this.transform.LookAt(Camera.main.transform,Vector3.up); 
    }

}
