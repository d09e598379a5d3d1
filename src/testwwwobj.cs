using System;
using UnityEngine;

/// <summary>
/// Creates a pet through a loader set up in the scene.
/// </summary>
public class testwwwobj : MonoBehaviour {
    public ObjUtils objUtils;
	// Use this for initialization
	void Start () {
        objUtils.completeEvent += objUtils_completeEvent;
	
	}

    private void objUtils_completeEvent(object sender, EventArgs e)
    {
        // The loader raises the event with itself as sender and the loaded object in the args.
        GameObject go = (e as PetEventArgs).obj;
        Instantiate(go);
    }

    void OnDestroy()
    {
        objUtils.completeEvent -= objUtils_completeEvent;
    }

    void Update () {
	
	}



    private void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"生成物体"))
        {
            objUtils.setObj("pet_1",null);
        }
    }
}
