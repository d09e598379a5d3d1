/*
 * Event payload carrying a generated role's GameObject and its RolePlayerInfo through plain
 * get/set properties, with no validation.
 */
using UnityEngine;
using System;

public class RoleGenEventArgs : EventArgs
{
    GameObject mGameObject;
    RolePlayerInfo mRolePlayerInfo;

    public GameObject MGameObject
    {
        get
        {
            return this.mGameObject;
        }
        set
        {
            this.mGameObject = value;
        }
    }

    public RolePlayerInfo MRolePlayerInfo
    {
        get
        {
            return this.mRolePlayerInfo;
        }
        set
        {
            this.mRolePlayerInfo = value;
        }
    }
}
