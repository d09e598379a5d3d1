/*
 * Toggles the expression picker texture and spawns expressions that follow a role's head.
 * genFollowedExpression instantiates the prefab for an id as a child of the UI root and hands it
 * the role object; the FollowedExpression on that prefab then follows the role and destroys
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class ExpressionController : MonoBehaviour
{

    private UIRoot uiRoot;
    public UITexture texture_expression;
    //控制所有的表情
    public UIRoot UiRoot
    {
        // Fetched from Utils.getUIRoot on first use and cached.
        get
        {
            if (uiRoot == null)
            {
                uiRoot = Utils.getUIRoot();
            }
            return uiRoot;
        }
    }

    //控制表情显示
    public void operateExpression()
    {
        // Flips the picker between shown and hidden on each call.
        texture_expression.gameObject.SetActive(!texture_expression.gameObject.activeSelf);
    }

    public void hideExpression()
    {
        texture_expression.gameObject.SetActive(false);
    }

    //生成
    public FollowedExpression followedExpressionPrefab;
    public void genFollowedExpression(string id, GameObject curGameObj)
    {
        // The prefab must carry a FollowedExpression component, or init below fails on null.
        GameObject expressionPrefab = GlobalController.instantiateExpression(id);
        FollowedExpression followedExpression = NGUITools.AddChild(UiRoot.gameObject, expressionPrefab).GetComponent<FollowedExpression>();
        followedExpression.init(id, curGameObj);
    }
}
