/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class BlackguardlyCard : PropCard
{
    public BlackguardlyCard() : base() { }

    public override void effect()
    {
    }
}
