/*
 * A Buff subclass whose effect override just runs the base effect.
 */
using UnityEngine;

public class BombBuff : Buff {

	public override void effect ()
	{
		base.effect ();

	}
}
