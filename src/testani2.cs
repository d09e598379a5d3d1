/*
 * Buttons queue role motions through motionUtils, and one button swaps the walk clip directly.
 * When motionUtils raises its complete event, the handler treats the sender as the delivered clip.
 * It finds the animator's first clip whose name contains the bundle's lowercased category and
 * overrides that clip with the delivered one. For states other than walk and idle, it then sets
 * roleAnimatorController's state to the event's state. The subscription made in Start must exist
 * before any queued motion completes.
 */
using UnityEngine;
using System.Linq;

public class testani2 : MonoBehaviour {

    public AnimationClip testAnimationClip;

    public MotionUtils motionUtils;

    public Animator animator;

    public RoleAnimatorController roleAnimatorController;
 

    // Use this for initialization
    void Start()
    {

        motionUtils.motion_completeEvent += new MotionUtils.MotionDel(motionUtils_motion_completeEvent);

         
    }
  
    void motionUtils_motion_completeEvent(object sender,System.EventArgs e)
    {
        // Both casts use as, so a sender that is not an AnimationClip, or args that are not
        // MotionEventArgs, come out as null.
        MotionEventArgs maegs = e as MotionEventArgs;


        AnimationClip tempac = sender as AnimationClip;
        


        // Both sides are lowercased, so a category returned as "Walk" matches a clip named
        // "role_walk".
        string category = GameConfig.getCategoryById(maegs.BundleName).ToLower(); 
 
        AnimatorOverrideController animOverrideCtrl = new AnimatorOverrideController();
        animOverrideCtrl.runtimeAnimatorController = animator.runtimeAnimatorController; //VERYIMPORTANT step, or set the animClip in the origin controller.

        var idleClip= animOverrideCtrl.animationClips.Where(item => item.name.ToLower().Contains(category)).FirstOrDefault();
        animOverrideCtrl[idleClip.name] = tempac;

        animator.runtimeAnimatorController = animOverrideCtrl;



        // Walk and idle only get their clip swapped, and the state is left as it was.
        if (maegs.AniState == RoleAnimatorController.AniState.walk|| maegs.AniState == RoleAnimatorController.AniState.idle)
        {
            return;
        }

        //非循环动画播放
        if (!tempac.isLooping)
        {
            roleAnimatorController.MAniState = maegs.AniState;

            MyUIToolTip.Show(roleAnimatorController.MAniState+"");
        }
        else
        {
            // Unlike the non-looping branch, this one reads the state for the tooltip before
            // setting it, so the tooltip shows the previous state.
            MyUIToolTip.Show(roleAnimatorController.MAniState + "");

            roleAnimatorController.MAniState = maegs.AniState;
        }
    }


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 100, 100, 100), "usepropother_0")) 
        { 
        }


        if (GUI.Button(new Rect(0, 200, 100, 100), "beAttacked_0"))
        {
            // Each button sends role "boy", an empty player id and a bundle name that matches its
            // AniState; the clip swap happens later, in the complete handler.
            motionUtils.setQueueMotion(new MotionEventArgs { RoleId = "boy", PlayerId = string.Empty, BundleName = "beAttacked_0", AniState = RoleAnimatorController.AniState.beAttacked });
        }

        if (GUI.Button(new Rect(0, 300, 100, 100), "beHelped_0"))
        {
            motionUtils.setQueueMotion(new MotionEventArgs { RoleId = "boy", PlayerId = string.Empty, BundleName = "beHelped_0", AniState = RoleAnimatorController.AniState.beHelped });
        }


        if (GUI.Button(new Rect(0, 400, 100, 100), "fail_0"))
        {
            motionUtils.setQueueMotion(new MotionEventArgs { RoleId = "boy", PlayerId = string.Empty, BundleName = "fail_0", AniState = RoleAnimatorController.AniState.fail });
        }


        if (GUI.Button(new Rect(0, 500, 100, 100), "idle_0"))
        {
            motionUtils.setQueueMotion(new MotionEventArgs { RoleId = "boy", PlayerId = string.Empty, BundleName = "idle_0", AniState = RoleAnimatorController.AniState.idle });

        }

        // Skips the queue: overrides the first clip containing "walk" with testAnimationClip and
        // sets the state to walk at once.
        if (GUI.Button(new Rect(100, 0, 100, 100), "直接override1"))
        {
            //方法2：AnimatorOverrideController
            AnimatorOverrideController animOverrideCtrl = new AnimatorOverrideController();
            animOverrideCtrl.runtimeAnimatorController = animator.runtimeAnimatorController; //VERYIMPORTANT step, or set the animClip in the origin controller.



            var idleClip = animOverrideCtrl.animationClips.Where(item => item.name.ToLower().Contains("walk")).FirstOrDefault();
            MyUIToolTip.Show(idleClip + "");


            animOverrideCtrl[idleClip.name] = testAnimationClip;

            animator.runtimeAnimatorController = animOverrideCtrl;


            roleAnimatorController.MAniState = RoleAnimatorController.AniState.walk;


        }


        if (GUI.Button(new Rect(100, 100, 100, 100), "直接override2"))
        {  

        }
    }
}
