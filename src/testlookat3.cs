/*
 * Turns this object about its up axis to face target in the horizontal plane. It uses the
 * origin-to-target direction captured once in Start.
 */
using UnityEngine;

public class testlookat3 : MonoBehaviour {

    public Transform target;

    public Transform origin;

    Vector3 dir;

	// Use this for initialization
	void Start () {
        dir = (target.position - origin.position).normalized;
        dir = new Vector3(dir.x, 0, dir.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "lookat"))
        {
            Vector3 temp = new Vector3(transform.forward.x, 0, transform.forward.z);
            float angle = Vector3.Angle(dir, temp);
            if (angle > 0)
            {
                // A cross product with y above zero means dir lies to the right of forward when
                // seen from above, so the turn is positive.
                int signal = Vector3.Cross(transform.forward, dir).y > 0 ? 1 : -1;
                transform.Rotate(transform.up, angle * signal);

            }
        }
    }
}
