/*
 * Base road block; effect shows its description for the landing player through the game manager.
 */
using UnityEngine;
//路上block父类
public class WayBlock : WJGameObject {
    public Way ownerWay;
    public string ownerId;

    public string id;

    public virtual void effect(Role role,object[] paras=null) {
        Utils.getGameManager().showBlockDes(role.playerId, id);
    }
}
