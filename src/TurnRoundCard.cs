/*
 * PropCard subtype whose effect override only writes a Debug.Log line.
 */
using UnityEngine;
using DG.Tweening;

public class TurnRoundCard : PropCard
{
    public TurnRoundCard() : base() { }

    public override void effect()
    {
        Debug.Log("TurnRoundCard effect");
    }
}
