/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeBadCard : PropCard
{
    public ChangeBadCard() : base() { }

    public override void effect()
    {
    }
}
