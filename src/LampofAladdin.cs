/*
 * Road block whose landing effect only shows its description through WayBlock.
 */
using UnityEngine;
//神灯
public class LampofAladdin : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
    }
}
