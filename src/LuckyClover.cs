/*
 * Road block whose landing effect only shows its description through WayBlock.
 */
using UnityEngine;

public class LuckyClover : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
    }
}
