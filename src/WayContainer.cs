/*
 * Indexes every Way under this object by wayId at Awake and picks the next or previous way for
 * movement. It also places and removes blocks on ways by id and gives each player index its start
 * way. setMoveId sets the string whose last digit chooses between branches.
 */
using UnityEngine;
using System.Collections.Generic;
//管理游戏里有关路的类
public class WayContainer : MonoBehaviour {

    public Way p1BeginWay;
    public Way p2BeginWay;
    public Way p3BeginWay;
    public Way p4BeginWay;

    /// <summary>
    /// While empty, a fork always takes the first way.
    /// </summary>
    string moveId=string.Empty;

    public void setMoveId(string moveId) {
        this.moveId=moveId;
    }

    Dictionary<int, Way> dic_allWays=new Dictionary<int, Way>();
    void Awake() {
        initAllWays();
    }

    void initAllWays() {
        // Inactive children are skipped, and a repeated wayId keeps the last way found.
        Way[] allways = GetComponentsInChildren<Way>();
        foreach (Way item in allways) {
            dic_allWays[item.wayId]=item;
        }
    }

    /// <summary>
    /// 根据角色的下一路点，返回下一路点
    /// </summary>
    /// <param name="next">if true ,return nextWay;else return perWay</param>
    /// <returns></returns>
    public Way getNextWay(Role role,bool next=true) {
        return getNextWay(role.currentWay,next);
    }

    public Way getNextWay(Way curWay,bool next=true) {
        List<Way> ls_ways = null;
        if (next) {
            ls_ways =  curWay.ls_nextWays;
        }else {
            ls_ways = curWay.ls_previewWays;
        }
       
        // No neighbour returns null, and a single neighbour is taken without consulting moveId.
        if (ls_ways.Count == 0) {
            return null;
        }
        else if (ls_ways.Count == 1) {
            return ls_ways[0];
        }
        else if (ls_ways.Count > 1) {
            int index=0;
            if (string.IsNullOrEmpty(moveId)) {
                return ls_ways[index];
            }
            else {
                // At a fork, the last character of moveId picks the branch: with moveId ending in
                // 7 and three ways, 7 % 3 = 1 gives the second way. A non-digit leaves index 0
                // after TryParse.
                if (int.TryParse(moveId.Substring(moveId.Length-1,1), out index)) {
                    index %=ls_ways.Count;
                }
                return ls_ways[index];
            }
        }
        else {
            return null;
        }
    }

    public Way getWay(int wayId) {
        // Throws KeyNotFoundException for an id that was not indexed at Awake.
        return dic_allWays[wayId];
    }

    /// <summary>
    /// add the block to the way by the wayId
    /// </summary>
    /// <param name="wayId"></param>
    /// <param name="blockId">which block? blockId</param>
    /// <param name="mownerId">which role owns this block?</param>
    public void addBlock(int wayId,string blockId,string mownerId,bool show=true) {
        Way way = getWay(wayId);

        // The block's QuadTextureAni and its QuadTexture4Ngui are set to the blockId sprite and
        // looped before the block is attached and then shown or hidden.
        GameObject block = GlobalController.instantiateBlock();

        QuadTextureAni ani=block.GetComponentInChildren<QuadTextureAni>();
        ani.namePrefix=blockId;
        ani.GetComponent<QuadTexture4Ngui>().spriteName=blockId;
        ani.loop=true;
        ani.mActive=true;
        way.addBlock(block, blockId,mownerId);
        block.SetActive(show);
    }

    /// <summary>
    /// destory the block of the way
    /// </summary>
    /// <param name="wayId"></param>
    public void destoryBlock(int wayId) {
        Way way = getWay(wayId);
        way.destoryBlock();
    }

    public Way getBeginWay(Role role) {
        string name = role.playerIndex;
        // Only P1 to P4 map to a start way; any other index gives null.
        switch (name) {
            case "P1":
                return p1BeginWay;
            case "P2":
                return p2BeginWay;
            case "P3":
                return p3BeginWay;
            case "P4":
                return p4BeginWay;
            default:
                break;
        }
        return null;
    }

    public void setWay() {
    }
}
