using UnityEngine;

public class testpadleft : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string str = "1";
		// PadLeft only adds characters, so "1" becomes "001", and "1234" stays as it is rather
		// than being cut to three.
		UnityEngine.Debug.Log(str.PadLeft(3,'0'));
		str = "12";
		UnityEngine.Debug.Log(str.PadLeft(3,'0'));
		str = "123";
		UnityEngine.Debug.Log(str.PadLeft(3,'0'));
		str = "1234";
		UnityEngine.Debug.Log(str.PadLeft(3,'0'));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
