using UnityEngine;

/// <summary>
/// Test button that reads the animator controller from a Role on obj; obj needs a Role, otherwise
/// this throws.
/// </summary>
public class testgetcomp : MonoBehaviour {


    public GameObject obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "生成"))
        {
            Role role = obj.GetComponent<Role>();
            RoleAnimatorController controller = role.animator;
        }
    }
}
