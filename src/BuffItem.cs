/*
 * An empty MonoBehaviour; its Start and Update have no body.
 */
using UnityEngine;

public class BuffItem : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
