/*
 * Carries the prop card config being targeted and, for a hit, the object struck.
 */
using System;
using UnityEngine;

public class RayCastEventArgs: EventArgs
{
	public PropCardConfigModel pccm;
	
	public GameObject hitObj;	

}
