/*
 * Plain class declaring private Start and Update methods with empty bodies.
 */
using UnityEngine;

public class VersionHelper
{
	void Start ()
	{
	
	}

	void Update () 
	{
	
	}
}
