/*
 * Start calls CharacterGenerator.initToUse once, before any button press can reach showRole. The
 * button then asks OnlyRoleShowController to show the boy role in the victory_0 animation state.
 */
using UnityEngine;

public class testtovictorfail : MonoBehaviour {
    public OnlyRoleShowController onlyRoleShowController;
	// Use this for initialization
	void Start () {
        CharacterGenerator.initToUse();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"startvictani"))
        {
            string aniState = "victory_0";
            RolePlayerInfo rolePlayerInfo = new RolePlayerInfo()
            {
                RoleID = "boy"
            };
            onlyRoleShowController.showRole(rolePlayerInfo, aniState);
        }
    }
}
