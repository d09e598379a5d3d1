/*
 * Moves a group of registered roles together and raises moveComplete once every role in the
 * current move has finished. register stores each role by player id and listens to its move
 * controller. move resets the per-role step table and starts each role. Each completion records
 * the role's way id and position, then checks whether any entry is still pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MoveAdapter : MonoBehaviour
{
    public int circle;
    public string moveId;
    public TcpLabCommon.MSGType moveType;
    /// <summary>
    /// A Step of -1 marks a role that has not yet finished the current move.
    /// </summary>
    public Dictionary<string, StepInfo> dic_roleSteps = new Dictionary<string, StepInfo>();
    public Dictionary<string, Role> dic_roles = new Dictionary<string, Role>();
    public event EventHandler moveComplete;
    public void register(string playerId, Role role)
    {
        dic_roles[playerId] = role;
        // register must be called for every player id that move will receive, or the dic_roles
        // lookup in move throws. Registering the same id again adds the handler a second time.
        dic_roles[playerId].roleMoveController.curMoveComplete += roleMoveController_curMoveComplete;
    }

    void roleMoveController_curMoveComplete(object sender, EventArgs e)
    {
        RoleMoveController rmc = sender as RoleMoveController;
        // A completion from a role whose player id is not part of the current move throws
        // KeyNotFoundException here.
        dic_roleSteps[rmc.role.playerId].Step = rmc.role.currentWay.wayId;
        dic_roleSteps[rmc.role.playerId].X = rmc.role.transform.position.x;
        dic_roleSteps[rmc.role.playerId].Y = rmc.role.transform.position.y;
        dic_roleSteps[rmc.role.playerId].Z = rmc.role.transform.position.z;
        bool hasMoveToTarget = true;
        // Completion fires only when no entry still holds a negative step.
        foreach (var item in dic_roleSteps)
        {
            if (item.Value.Step < 0)
            {
                hasMoveToTarget = false;
                break;
            }
        }
        if (hasMoveToTarget)
        {
            if (moveComplete != null)
            {
                moveComplete(this, null);
            }
        }
    }


    public void move(Dictionary<string, int> dic_steps, TcpLabCommon.MSGType msgType, string moveId, int circle)
    {
        this.circle = circle;
        this.moveId = moveId;
        this.moveType = msgType;
        dic_roleSteps.Clear();
        // Every -1 entry is written before any role is moved, so a role that finishes at once
        // still finds its entry and cannot complete the move before the others are added.
        foreach (var item in dic_steps)
        {
            dic_roleSteps[item.Key] = new StepInfo() { Step = -1 };
        }
        foreach (var item in dic_steps)
        {
            dic_roles[item.Key].move(item.Value, msgType, moveId, circle);
        }
    }

    private void OnDestroy()
    {
        foreach (var item in dic_roles)
        {
            item.Value.roleMoveController.curMoveComplete -= roleMoveController_curMoveComplete;
        }
    }
}
