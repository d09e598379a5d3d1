/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class BombCard : PropCard
{
    public BombCard() : base() { }

    public override void effect()
    {
    }
}
