using UnityEngine;

/// <summary>
/// Only shows the description for this item.
/// </summary>
public class TimeSphere : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
    }
}
