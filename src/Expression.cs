/*
 * Is a clickable expression: a click sends its id through MSGSend and hides the expression picker.
 */
using UnityEngine;

public class Expression : MonoBehaviour
{
    public string id;

    private ExpressionController mExpressionController;

    /// <summary>
    /// Searched from the object Utils.getGameManager returns and its parents, so an
    /// ExpressionController must sit there; cached after the first lookup.
    /// </summary>
    public ExpressionController MExpressionController
    {
        get
        {
            if (mExpressionController == null)
            {
                mExpressionController = Utils.getGameManager().GetComponentInParent<ExpressionController>();
            }
            return mExpressionController;
        }
    }

    void OnClick()
    {
        MSGSend.sendMSGReqUseExpression(id);
        MExpressionController.hideExpression();
    }
}
