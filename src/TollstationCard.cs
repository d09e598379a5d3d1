/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class TollstationCard : PropCard
{
    public TollstationCard() : base() { }

    public override void effect()
    {
    }
}
