/*
 * Event data that carries a player id, a role id, a bundle name, an animation state, an untyped
 * origin object and a dress flag. Each property is a plain get/set over its backing field, with no
 * checks.
 */
using System;


public class MotionEventArgs : EventArgs
{
    string playerId;

    public string PlayerId
    {
        get { return playerId; }
        set { playerId = value; }
    }
    string roleId;

    public string RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }
    string bundleName;

    public string BundleName
    {
        get { return bundleName; }
        set { bundleName = value; }
    }
    RoleAnimatorController.AniState aniState;

    public RoleAnimatorController.AniState AniState
    {
        get { return aniState; }
        set { aniState = value; }
    }
    object origin;

    public object Origin
    {
        get { return origin; }
        set { origin = value; }
    }
    bool isDress;

    public bool IsDress
    {
        get { return isDress; }
        set { isDress = value; }
    }
}
