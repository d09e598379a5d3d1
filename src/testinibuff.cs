/*
 * Requests the "turnround" object from objutils on a button press. Whenever objutils raises
 * completeEvent, it instantiates a copy of the object carried in the event arguments.
 */
using UnityEngine;

public class testinibuff : MonoBehaviour {

    public ObjUtils objutils;
	// Use this for initialization
	void Start () {

        objutils.completeEvent += new System.EventHandler<PetEventArgs>(objutils_completeEvent);
	}

    void objutils_completeEvent(object sender, PetEventArgs e)
    {
        Object.Instantiate(e.obj);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "加载buff"))
        {
            objutils.setObj("turnround",null);

        }
    }
}
