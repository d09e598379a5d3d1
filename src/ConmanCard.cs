/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class ConmanCard : PropCard
{
    public ConmanCard() : base() { }

    public override void effect()
    {
    }
}
