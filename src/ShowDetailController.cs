/*
 * Shows one role in a detail panel. show clones the given prefab and parents it under
 * roleContainer at the per-role scale, hands it to the rotate controller, and fades the panel in.
 * hide fades the panel out, turns off rotation and destroys the clone.
 */
using UnityEngine;
using DG.Tweening;

public class ShowDetailController : MonoBehaviour
{
    public GameObject curRole;
    public RoleContainer roleContainer;
    public string roleId;
    public RoleRotateController roleRotateController;
    public UIPanel detailPanel;

    public GrowingAlpha growingAlpha;

    /// <summary>
    /// 详情显示
    /// </summary>
    /// <param name="curRole">必须是预设体</param>
    public void show(GameObject curRole, string roleId)
    {
        if (curRole == null)
        {
            return;
        }
        // Clearing the previous clone first keeps at most one role instance alive at a time.
        hide();

        this.curRole = Instantiate(curRole) as GameObject;
        this.roleId = roleId;
        positionRole();
        // Moves the panel to x and y zero while keeping its current z.
        detailPanel.transform.position = new Vector3(0, 0, detailPanel.transform.position.z);//////////////偷懒

        roleRotateController.gameObject.SetActive(true);

        growingAlpha.playForward();
    }

    public void hide()
    {
        if (curRole != null)
        {
            growingAlpha.playReverse();
            roleRotateController.gameObject.SetActive(false);
            Destroy(curRole);
            curRole = null;
        }
    }

    /// <summary>
    /// 定位小人
    /// </summary>
    void positionRole()
    {
        curRole.transform.parent = roleContainer.transform;
        curRole.transform.localPosition = Vector3.zero;
        curRole.transform.localEulerAngles = Vector3.zero;
        // The scale comes from roleContainer's map by roleId; an id missing from that map throws.
        curRole.transform.localScale = roleContainer.getDicScale()[roleId];

        roleRotateController.setRole(curRole, roleId);
    }
}
