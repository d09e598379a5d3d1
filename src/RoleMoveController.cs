/*
 * Moves a role one waypoint at a time. mmove, reached through either move overload, takes the
 * direction from the sign of the step count. prepareMoveNext then aims dir at the next or previous
 * way from the WayContainer, and Update advances the transform each frame until it snaps onto that
 * way. On each arrival it either stops and raises endEvent (end way) or curMoveComplete (begin way
 * or no steps left), or aims onward. initRole must run before any move, because role is used
 * throughout; turning goes through the required RoleRotationController.
 */
using UnityEngine;
using System;
using TcpLabCommon;

[RequireComponent(typeof(RoleRotationController))]
public class RoleMoveController : MonoBehaviour
{
    public float moveDistance = 2.8f;//一秒钟移动距离
    public bool stopNext = true;//停止后朝向的方向

    /// <summary>
    /// 下一个路点
    /// </summary>
    Way nextWay;
    /// <summary>
    /// 移动类型
    /// </summary>
    public TcpLabCommon.MSGType moveType;
    /// <summary>
    /// 影响的id 攻击
    /// </summary>
    public string moveId;
    /// <summary>
    /// 到达终点时调用
    /// </summary>
    public event EventHandler endEvent;
    /// <summary>
    /// 当前运动结束调用
    /// </summary>
    public event EventHandler curMoveComplete;
    /// <summary>
    /// 移动所在的轮次
    /// </summary>
    public int moveCircle;
    private float rotationSpeed = 20;
    private WayContainer mwayContainer;

    public WayContainer MwayContainer
    {
        get
        {
            if (mwayContainer == null)
            {
                mwayContainer = Utils.getWayContainer();
            }
            return this.mwayContainer;
        }
    }

    bool isMove;

    Vector3 dir;

    public float rotateSpeed = 5;
    public int leftStep;
    public bool isNext;
    public int currentStep;

    RoleRotationController rrc;

    public Role role;
    int rotateDir;
    void Start()
    {
        rrc = GetComponent<RoleRotationController>();
    }

    public void initRole(Role role) 
    {
        this.role = role;
        init();
    }
    // Update is called once per frame
    void Update()
    {
        if (!isMove)
            return;
        // The step is magnified 10000 times so the arrival test below compares scaled values; for
        // example moveDistance 2.8 at deltaTime 0.02 gives 0.056 units, which is 560 scaled.
        Vector3 moveV3=dir*this.moveDistance*Time.deltaTime*10000;

        // Arrival happens when the remaining x or z gap is smaller than this frame's step on that
        // axis. The role then snaps onto the way instead of overshooting, and one axis in reach is
        // enough.
        if (Mathf.Abs(transform.position.x - nextWay.transform.position.x) * 10000 < Mathf.Abs(moveV3.x)
             ||Mathf.Abs(transform.position.z-nextWay.transform.position.z)*10000<Math.Abs(moveV3.z))
        {
            // The step is counted before the end and begin checks; stop then resets leftStep to 0
            // in those cases.
            leftStep--;
            transform.position = nextWay.transform.position;
            role.currentWay = nextWay;
            // The end way is checked first and raises only endEvent, not curMoveComplete.
            if (role.currentWay.isEnd)
            {
                //角色到达终点
                stop();
                if (endEvent != null)
                {
                    endEvent(this,null);
                }
                return;
            }
            // Reaching the begin way ends the move even when steps remain.
            if (role.currentWay.isBegin)
            {
                //角色到达起点
                stop();
                if (curMoveComplete != null)
                {
                    curMoveComplete(this,null);
                }
                return;
            }

            if (leftStep == 0)
            {
                stop();
                if (curMoveComplete != null)
                {
                    curMoveComplete(this,null);
                }
                return;
            }

            // Keeps the direction chosen in mmove for the rest of the steps.
            prepareMoveNext(isNext);
        }
        else
        {
            // Dividing undoes the 10000 scaling; towards keeps turning the role toward dir while
            // it walks.
            transform.position+=moveV3/10000;
            towards();
        }

    }

    public bool prepareMoveNext(bool next=true) 
    {
        // Passing next=false fetches the previous way. A null result means there is no way in that
        // direction, so the role stops and false is returned.
        Way way = MwayContainer.getNextWay(this.role,next);
        if (way == null)
        {
            stop();
            return false;
        }
        // Direction is flattened onto the XZ plane, so moving never changes the role's height.
        dir = (new Vector3(way.transform.position.x - transform.position.x, 0, way.transform.position.z - transform.position.z)).normalized;        
        nextWay = way;
        return true;
    }

    public void towards()
    {
        lookAtDir();
    }

    public void lookAtDir() 
    {
        rrc.rotate(dir,6f);
    }

    public void lookAtPerview() 
    {
        Way way = MwayContainer.getNextWay(this.role, false);
        if (way == null)
        {
            return;
        }
        dir = (new Vector3(way.transform.position.x - transform.position.x, 0, way.transform.position.z - transform.position.z)).normalized;
        lookAtDir();
    }

    public void lookAtNext()
    {
        Way way = MwayContainer.getNextWay(this.role);
        if (way == null)
        {
            return;
        }
        dir = (new Vector3(way.transform.position.x - transform.position.x, 0, way.transform.position.z - transform.position.z)).normalized;
        lookAtDir();
    }

    public void init() 
    {
        Way way = MwayContainer.getNextWay(this.role);        
        // Unlike lookAtNext, this uses the way without a null check, so a next way must exist when
        // initRole is called.
        dir = (new Vector3(way.transform.position.x - transform.position.x, 0, way.transform.position.z - transform.position.z)).normalized;
        nextWay = way;
            
        Utils.lookAt(transform, way.transform);
    }

    public void stop()
    {
        isMove = false;

        // Leaves the role idle unless it is stunned, then faces forward or backward depending on
        // stopNext.
        role.setNormalState();
        leftStep = 0;
        if (stopNext)
        {
            lookAtNext();
        }
        else 
        {
            lookAtPerview();
        }
    }

    /// <summary>
    /// The sign of num picks the direction and its magnitude the step count; a zero num does not
    /// move and completes at once.
    /// </summary>
    private void mmove(int num,int moveCircle) 
    {
        this.moveCircle = moveCircle;
        bool next = num > 0;
        // With no step or no waypoint to go to, curMoveComplete still fires so callers waiting on
        // the move are released.
        if (num == 0 || !prepareMoveNext(next))
        {
            if (curMoveComplete != null)
            {
                curMoveComplete(this, null);
            }

            return;
        }
        
        this.isNext = next;
        this.isMove = true;
        role.setState(RoleAnimatorController.AniState.walk);
        // currentStep keeps the requested count while leftStep counts down; for example num -3
        // walks three ways backward.
        currentStep = Math.Abs(num);
        leftStep = Math.Abs(num);
    }
    public void move(int num, int moveCircle) 
    {
        // A plain move is recorded as a scratch move caused by the role's own playerId.
        this.moveType = TcpLabCommon.MSGType.MSGScratch;
        this.moveId = role.playerId;
        mmove(num,moveCircle);
    }

    public void move(int num, TcpLabCommon.MSGType moveType, string moveId, int moveCircle) 
    {
        this.moveType = moveType;
        this.moveId = moveId;
        mmove(num,moveCircle);
    }

    /// <summary>
    /// 设置路点 位置和朝向
    /// </summary>
    /// <param name="wayId"></param>
    public void setWay(int wayId) 
    {
        // Stopping first keeps an unfinished move from carrying on from the new spot; only x and z
        // come from the way, and y is kept.
        this.stop();
        Way way = MwayContainer.getWay(wayId);
        role.currentWay = way;
        this.role.transform.position = new Vector3(way.transform.position.x, transform.position.y, way.transform.position.z);
        
    
    }
}
