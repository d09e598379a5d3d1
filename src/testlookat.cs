/*
 * Each frame places target2 and target3 relative to the NGUI widget target1, pulled toward the
 * world origin on each axis. It then sets target2's rotation from the direction target1 to
 * target2, keeping only the turn about z. The lookat button repeats that turn, and Update
 * overwrites it every frame.
 */
using UnityEngine;

public class testlookat : MonoBehaviour {

    public UIWidget target1;

    public Transform target2;

    public Transform target3;

    public float offsetX;

    public float offsetY;

    public float offsetX1;

    public float offsetY1;

    float x;

    float y;

    float x1;

    float y1;

    float tmpWorldX;

    float tmpWorldY;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // NGUI world corners run bottom-left, top-left, top-right, bottom-right, so these give the
        // widget's world width and height.
        tmpWorldX = target1.worldCorners[2].x - target1.worldCorners[1].x;
        tmpWorldY = target1.worldCorners[1].y - target1.worldCorners[0].y;

        // Example: x 3, width 2 and offsetX 0.5 give 3-0.5-1 = 1.5, while x -3 gives -1.5.
        x = target1.transform.position.x > 0 ? target1.transform.position.x - offsetX - tmpWorldX * 0.5f : target1.transform.position.x + offsetX + tmpWorldX * 0.5f ;
        y = target1.transform.position.y > 0 ? target1.transform.position.y - offsetY - tmpWorldY * 0.5f : target1.transform.position.y + offsetY + tmpWorldY * 0.5f ;
        // target3 moves a further offsetX1 toward zero, and nothing stops it crossing zero.
        x1 = x >= 0 ? x - offsetX1 : x + offsetX1;
        y1 = y >= 0 ? y - offsetY1 : y + offsetY1;

        target2.transform.position = new Vector3(x, y, target2.transform.position.z);
        target3.transform.position = new Vector3(x1, y1, target3.transform.position.z);
        Vector3 direction = target2.transform.position - target1.transform.position;
        // Create the rotation we need to be at to look at the target   
        Quaternion rotation = Quaternion.LookRotation(direction, Vector3.forward);

        // Clearing x and y leaves only the z and w parts, which is a turn about the z axis.
        rotation.x = 0;
        rotation.y = 0;
        target2.transform.rotation = rotation;
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 0, 100, 100), "lookat"))
        {
            Vector3 direction = target2.transform.position - target1.transform.position;
            // Create the rotation we need to be at to look at the target   
            Quaternion rotation = Quaternion.LookRotation(direction, Vector3.forward);

            rotation.x = 0;
            rotation.y = 0;
            target2.transform.rotation = rotation;
        }
    }
}
