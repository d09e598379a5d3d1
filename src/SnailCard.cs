/*
 * PropCard subtype whose effect override only writes a Debug.Log line.
 */
using UnityEngine;
using DG.Tweening;

public class SnailCard : PropCard
{
    public SnailCard() : base() { }

    public override void effect()
    {
        Debug.Log("SnailCard effect");
    }
}
