/*
 * On click, a new AnimatorOverrideController replaces the animator's first clip whose name
 * contains "idle" with the assigned clip.
 */
using UnityEngine;
using System.Linq;

public class testani : MonoBehaviour {

    public Animator animator;

    public AnimationClip clip;

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "动态改变动画"))
        { 
            //方法2：AnimatorOverrideController
            AnimatorOverrideController animOverrideCtrl = new AnimatorOverrideController();
            animOverrideCtrl.runtimeAnimatorController = animator.runtimeAnimatorController; //VERYIMPORTANT step, or set the animClip in the origin controller.



            // Names are lowercased before matching, so "Idle" also matches; the controller needs
            // at least one such clip, because idleClip.name is read next.
            var idleClip = animOverrideCtrl.animationClips.Where(item => item.name.ToLower().Contains("idle")).FirstOrDefault();
            animOverrideCtrl[idleClip.name] = clip;

            animator.runtimeAnimatorController = animOverrideCtrl;
        }
    }
}
