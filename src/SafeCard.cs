/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class SafeCard : PropCard
{
    public SafeCard() : base() { }

    public override void effect()
    {
    }
}
