/*
 * Choose holds an id and an empty virtual effect on a Role; Move6 overrides it only to call the
 * base.
 */
using UnityEngine;

public class Choose : WJGameObject
{
    public string id;
    public virtual void effect(Role role)
    {
    }
}

public class Move6 : Choose
{
    public override void effect(Role role)
    {
        base.effect(role);
    }
}
