using UnityEngine;

public class testCamera : MonoBehaviour {

	public Role role1;
	public Role role2;
	public Role role3;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() 
	{
		// Debug button that returns role1 to its path start.
		if (GUI.Button(new Rect(0, 100, 100, 100), "玩家1设置为起点位置"))
		{
			role1.resetPath();
		}
	}
}
