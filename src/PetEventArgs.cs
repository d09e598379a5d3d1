/*
 * Event data for a pet: its object, pet and owner ids, followed object and orign.
 */
using System;
using UnityEngine;

public class PetEventArgs: EventArgs
{
	public GameObject obj;

	public string petId;

	public GameObject followObj;

	public object orign;

	public string ownerId;
}
