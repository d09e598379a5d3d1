/*
 * Each frame places widget at the UI-camera position of the followed transform's world point,
 * raised by offsetY.
 */
using UnityEngine;

public class testalignrolepos : MonoBehaviour {

    public UIWidget widget;
    public Transform transform;
    public float offsetY;

    public Vector3 WorldToUI(Vector3 point)
    {     
        // Goes from the main camera's world space to screen pixels, then from the UI camera's
        // screen back to world; z is then forced to 0.
        Vector3 tempV3 = Camera.main.WorldToScreenPoint(point);    
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(tempV3);          
        worldPos.z = 0;
        return worldPos;
    }

    void Update()
    {
        widget.transform.position = WorldToUI(new Vector3(transform.position.x, transform.position.y + offsetY, transform.position.z));
    }




}
