using UnityEngine;

public class testdis : MonoBehaviour {

    public GameObject obj1;

    public GameObject obj2;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"当前距离"))
        {
            // Distance in world units between the two objects' pivots.
            float distan =Vector3.Distance(obj1.transform.position, obj2.transform.position);

            Debug.Log("distance   " + distan);
        }
    }
}
