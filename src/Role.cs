/*
 * Represents a player piece on a waypoint path. It forwards movement and facing calls to the
 * RoleMoveController given in initRoleMoveController, and animation states to its
 * RoleAnimatorController. It tracks currentWay, which the move controller updates on each arrival.
 * While selected it tints its renderer materials red, then restores the colors cached the first
 * time MRender was read. It also owns a child attack-range object, a child shadow object and a
 * camera that can be switched on and off.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using TcpLabCommon;

public class Role :WJGameObject
{
    public string playerId;//角色id
    public string roleId;//角色类型id
    public string playerIndex;//角色在游戏中的位置
    public Way currentWay;//当前所在路点
    public GameObject attackrange;
    public GameObject shadow;
    public RoleMoveController roleMoveController;//角色运动控制器
    public RoleAnimatorController animator;//角色动作切换控制器


    private WayContainer wayContainer;//相应路点容器      
    private bool isSelect;    
    private Renderer mRender;
    public Camera myCamera; 
    /// <summary>
    /// Keyed by the material instances from MRender.materials, filled once in the MRender getter
    /// and read back when the role is deselected.
    /// </summary>
    Dictionary<Material, Color> dic_colors = new Dictionary<Material, Color>();

    public WayContainer WayContainer 
    {
        get
        {
            if (wayContainer == null)
            {
                wayContainer = Utils.getWayContainer();
            }
            return this.wayContainer;
        }
        set
        {
            this.wayContainer = value;
        }
    }

    public bool IsSelect 
    {
        get
        {
            return isSelect;
        }
        set 
        {
            // Assigning the current value returns early, so selecting twice never tints over the
            // colors already cached.
            if (isSelect == value) return;
            
            isSelect = value;
            if (isSelect)
            {
                // Reading MRender here for the first time fills dic_colors before the red is
                // written, so the original colors are cached and not the tint.
                for (int i = 0; i < MRender.materials.Length; i++)
           		{
               		MRender.materials[i].SetColor("_Color", Color.red);
           		}
           	
            }
            else
            {
                for (int i = 0; i < MRender.materials.Length; i++)
           		{
               		// Looks up the color cached for this material instance in the MRender getter.
               		MRender.materials[i].SetColor("_Color", dic_colors[MRender.materials[i]]);
           		}
            }
        }
    }

    public Renderer MRender
    {
        get
        {
            if (mRender == null)
            {
                mRender = gameObject.GetComponent<Renderer>();
                // MRender inside its own getter does not recurse, because mRender is already
                // assigned at this point.
                for (int i = 0; i < MRender.materials.Length; i++)
                {
                    dic_colors[MRender.materials[i]] = mRender.materials[i].GetColor("_Color");
                }
            }
            return mRender;
        }
    }
    public void setState(RoleAnimatorController.AniState aniState) 
    {
        animator.MAniState = aniState;
    }

    public void setNormalState() 
    {
        // A stunned role stays stunned, and any other state becomes idle; RoleMoveController.stop
        // relies on this when a move ends.
        if (animator.MAniState != RoleAnimatorController.AniState.stun)
        {
            animator.MAniState = RoleAnimatorController.AniState.idle;
        }
    }

    public void setIdleState()
    {
        animator.MAniState = RoleAnimatorController.AniState.idle;
    }


    public RoleAnimatorController.AniState getCurState()
    {
        return animator.MAniState;
    }
    public void delayToIdle(float delayTime)
    {
        StartCoroutine(mdelayToIdle(delayTime));
    }

    IEnumerator mdelayToIdle(float delayTime) 
    {
        yield return new WaitForSeconds(delayTime);
        // Going idle is skipped if the role started walking again or was stunned during the wait.
        if (animator.MAniState == RoleAnimatorController.AniState.walk)
            yield break;
        if (animator.MAniState == RoleAnimatorController.AniState.stun)
            yield break; 

        setState(RoleAnimatorController.AniState.idle);
    }
    public void initRoleMoveController(RoleMoveController roleMoveController) 
    {
        this.roleMoveController = roleMoveController;
    }

    public void lookAtNext() 
    {
        roleMoveController.lookAtNext();
    
    }
    public void lookAtPerview()
    {
        roleMoveController.lookAtPerview();
    }

    public void move(int num,int circle) 
    {
        roleMoveController.move(num,circle);
    }
    public void move(int num,TcpLabCommon.MSGType moveType,string moveId,int circle)
    {
        roleMoveController.move(num,moveType,moveId,circle);
    }

    public void showCamra() 
    {
        myCamera.enabled = true;
    }
    public void hideCamra()
    {
        myCamera.enabled = false;
    }

    /// <summary>
    /// 设置角色回到起始路点并朝向下一个路点
    /// </summary>
    public void resetPath() 
    {
        Way way = WayContainer.getBeginWay(this);
        currentWay = way;
        transform.position = way.transform.position;
        // The fixed 60-degree x tilt is set first, and Utils.lookAt then turns the role toward the
        // next waypoint from the begin point.
        transform.localEulerAngles = new Vector3(60, 0, 0);
        Utils.lookAt(transform,WayContainer.getNextWay(this).transform);
    }

    public void showRange(PropCardConfigModel pccm)
    {
        showRange(pccm.Range);
    }
    public void showRange(float size)
    {
        // Only x and z take the range value and the height keeps its current y; for example a
        // range of 3 gives a scale of (3, y, 3).
        attackrange.transform.localScale = new Vector3(size, attackrange.transform.localScale.y, size);
        attackrange.gameObject.SetActive(true);
    }
    public void hideRange() 
    {
        attackrange.gameObject.SetActive(false);
    }

    public void addRange()
    {
        // Destroys any earlier range object, so repeated calls leave a single one.
        if (attackrange != null)
        {
            GameObject.Destroy(attackrange);
            attackrange = null;
        }
        attackrange =GlobalController.instantiateAttackRange();
        // Starts hidden until showRange. It is parented at local zero with unit scale, so the size
        // given to showRange is relative to the role.
        attackrange.SetActive(false);
        attackrange.transform.parent = gameObject.transform;
        attackrange.transform.localPosition = Vector3.zero;
        attackrange.transform.localEulerAngles = Vector3.zero;
        attackrange.transform.localScale = Vector3.one;
    }

    public void addShadow()
    {
        // Like addRange, any earlier shadow is destroyed first, so only one shadow remains.
        if (shadow != null)
        {
            GameObject.Destroy(shadow);
            shadow = null;
        }
        shadow = GlobalController.instantiateShadow();
        shadow.transform.parent = gameObject.transform;
        shadow.transform.localPosition = Vector3.zero;
    }
}
