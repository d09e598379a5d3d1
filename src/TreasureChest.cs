using UnityEngine;
//宝箱
public class TreasureChest : WayBlock {
    public override void effect(Role role, object[] paras=null) {
        base.effect(role, null);
    }
}
