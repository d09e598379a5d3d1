/*
 * Base card with a string id and a virtual effect hook that subclasses override.
 */
using UnityEngine;
using DG.Tweening;

public class PropCard : WJGameObject
{
    public string id;
    public PropCard()
        : base()
    {
    }

    public void init()
    {
    }

    ///
    /// The effect.
    ///
    public virtual void effect()
    {
    }
}
