/*
 * Two buttons drive roleAnimatorController: one jumps to the state numbered by the inspector's
 * state field, and the other returns to idle.
 */
using UnityEngine;

public class testanimator : MonoBehaviour {


    public RoleAnimatorController roleAnimatorController;

    public int state;

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "动画跳转")) 
        {
            // The cast accepts any int, including values that have no named AniState member.
            roleAnimatorController.MAniState = (RoleAnimatorController.AniState)state;
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "回到空闲"))
        { 
            roleAnimatorController.MAniState = RoleAnimatorController.AniState.idle;
        }
    }
}
