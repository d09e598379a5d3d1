/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class SlientCard : PropCard
{
    public SlientCard() : base() { }

    public override void effect()
    {
    }
}
