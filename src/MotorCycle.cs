/*
 * Road block that shows its description, then moves the landing role by 3.
 */
using UnityEngine;
//MotorCycle
public class MotorCycle : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
        Utils.getGameManager().move(role.playerId, 3);
    }
}
