/*
 * Road block that shows its description, then moves the landing role by 2.
 */
using UnityEngine;
//Bicycle
public class Bicycle : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
         Utils.getGameManager().move(role.playerId, 2);
    }
}
