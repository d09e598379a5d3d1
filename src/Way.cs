/*
 * One waypoint on the board. It links to its next and previous ways, which WayContainer walks, and
 * holds a reference to a single WayBlock placed on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Way : WJGameObject {

    public bool isWayPoint;
    public string playerIndex;
    public int     wayId;
    public bool isBegin;
    public bool isEnd;

   /// <summary>
   /// the block on the way
   /// </summary>
   public WayBlock wayBlock;
   /// <summary>
   /// the nextWay
   /// </summary>
   public List<Way> ls_nextWays = new List<Way>();
   /// <summary>
   /// the previewWays
   /// </summary>
   public List<Way> ls_previewWays = new List<Way>();
  

  
   #region public Method

    public void addBlock(string blockId,string mownerId) {
      
    }

    /// <summary>
    /// Places the block at this way's position and links both sides: ownerWay points here and
    /// wayBlock points to the block, which also gets its owner and id.
    /// </summary>
    public void addBlock(GameObject block, string blockId,string ownerId) {
        block.transform.position = transform.position;
        WayBlock wayBlock = block.GetComponent<WayBlock>();
        wayBlock.ownerWay = this;
        this.wayBlock = wayBlock;
        wayBlock.ownerId = ownerId;
        wayBlock.id = blockId;
    }

    public void showWayBlock() {
        if (wayBlock != null) {
            wayBlock.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clearing the reference after destroying makes hasBlock return false again.
    /// </summary>
    public void destoryBlock() {
        Destroy(wayBlock.gameObject);
        wayBlock = null;
    }

    /// <summary>
    /// way is have block
    /// </summary>
    /// <returns></returns>
    public bool hasBlock() {
        return wayBlock != null;
    }
    #endregion
}
