using UnityEngine;

/// <summary>
/// Prints the parsed result of a sample dress string on start.
/// </summary>
public class testgetdefdress : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Comma separates items; each item reads as a name, an underscore and a number.
        string dresses = "top-pants_1,face_1,shoes_1,socks_3";
        DebugUtils.print(Utils.getDress(dresses));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
