/*
 * Maps AniState values onto the Animator integer parameter "State". Assigning a new MAniState
 * writes its enum value, and assigning the current value does nothing. The parameter hash is
 * computed in Awake, so state changes made before Awake would use a zero hash.
 */
using UnityEngine;

public class RoleAnimatorController : MonoBehaviour
{
    public Animator animator;//动作控制组件

    /// <summary>
    /// Defaults to 0, which is idle, so an initial assignment of idle leaves the Animator
    /// untouched.
    /// </summary>
    private AniState mAniState;

    private int stateHashID;

    public AniState MAniState 
    {
        get
        {
            return this.mAniState;
        }
        set
        {
            // An unchanged state returns before the Animator is written again.
            if (mAniState == value)
                return;
            mAniState = value;
            changeAniState();

        }
    }

    public Animator Manimator
    {
        get
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }

            return this.animator;
        }
        set
        {
            this.animator = value;
        }
    }
    void Awake()
    {
        stateHashID = Animator.StringToHash("State");

    }
    /// <summary>
    /// 动画状态切换
    /// </summary>
    void changeAniState() 
    {
           
        // Sends the enum's integer value; for example walk is 1 and stun is 11.
        Manimator.SetInteger(stateHashID, (int)MAniState);
    }

    /// <summary>
    /// 动画状态
    /// </summary>
    public enum AniState 
    {
        None = -1,
        idle,//摇摆
        walk,//行走
        beHelped,//被帮助
        beAttacked,//被攻击
        onBadBlock,//停在坏的路点上
        onGoodBlock,//停在好的路点上
        victory,//胜利
        fail,//失败
        usepropmyself,//使用道具
        usepropother,//使用道具作用到他人的时候的动画
        useproproad,//使用道具作用到路点
        stun,//眩晕
    }
  
}
