/*
 * Declares a PropCard subtype that overrides the virtual effect method.
 */
using UnityEngine;
using DG.Tweening;

public class SleepCard : PropCard
{
    public SleepCard() : base() { }

    public override void effect()
    {
    }
}
