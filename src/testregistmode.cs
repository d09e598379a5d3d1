/*
 * Two debug buttons switch the referenced RegistController between register and login mode by
 * assigning MRegisterMode.
 */
using UnityEngine;


public class testregistmode : MonoBehaviour
{
    public RegistController registController;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "registmode"))
        {
            registController.MRegisterMode = RegistController.RegisterMode.Register;
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "loginmode"))
        {
            registController.MRegisterMode = RegistController.RegisterMode.Login;
        }
    }
}
