/*
 * Road block whose landing effect only shows its description through WayBlock.
 */
using UnityEngine;
//Bomb
public class Bomb : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
    }
}
