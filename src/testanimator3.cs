/*
 * Holds an animation state and copies it into the Animator's integer parameter "State". Setting
 * MAniState ignores repeated values; otherwise it writes the enum's number through the hash cached
 * in Awake. The Animator is fetched from this object on first use, and three buttons set idle,
 * beAttacked and stun.
 */
using UnityEngine;

public class testanimator3 : MonoBehaviour
{

    /// <summary>
    /// Members take their declaration order as values, from idle 0 and walk 1 up to stun 11, and
    /// that integer is sent to the Animator.
    /// </summary>
    public enum AniState
    {
        idle,
        walk,
        beHelped,
        beAttacked,
        onBadBlock,
        onGoodBlock,
        victory,
        fail,
        usepropmyself,
        usepropother,
        useproproad,
        stun,
    }

    private AniState mAniState = AniState.idle;

    private Animator animator;


    private int stateHashID;


    public AniState MAniState
    {
        get
        {
            return this.mAniState;
        }

        set
        {
            // The starting value is idle, so clicking idle first sends nothing.
            if (mAniState == value)
            {
                return;
            }
            mAniState = value;


            changeAniState();
        }
    }

    /// <summary>
    /// MotionAni.
    /// </summary>
    public Animator Manimator
    {
        get
        {
            if (this.animator == null)
                animator = this.GetComponent<Animator>();

            return this.animator;
        }

        set
        {
            this.animator = value;
        }
    }

   


    // Use this for initialization
    void Awake()
    {
        this.stateHashID = Animator.StringToHash("State");

      
    }

   

    void changeAniState()
    {

        Manimator.SetInteger(stateHashID, (int)MAniState);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "idle"))
        {
            this.MAniState = AniState.idle;
        }


        if (GUI.Button(new Rect(0, 100, 100, 100), "beattack"))
        {
            this.MAniState = AniState.beAttacked;
        }


        if (GUI.Button(new Rect(0, 200, 100, 100), "stun"))
        {
            this.MAniState = AniState.stun;
        }
    }


}
