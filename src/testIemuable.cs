using UnityEngine;
using System.Linq;
public class testIemuable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Ordering by fresh GUIDs shuffles 1 to 4. The query is lazy, so every enumeration
		// reshuffles.
		var result = Enumerable.Range(1, 4).OrderBy(p=>(System.Guid.NewGuid()));
		foreach(var item in result)
		{
			Debug.Log("item --->" + item);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
