/*
 * Road block that shows its description, then moves the landing role by 4.
 */
using UnityEngine;

public class Tiger : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
        Utils.getGameManager().move(role.playerId, 4);
    }
}
