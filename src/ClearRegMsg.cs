/*
 * Calls NetManager's clearMsg when this object is destroyed.
 */
using UnityEngine;

public class ClearRegMsg : MonoBehaviour
{
    void OnDestroy()
    {
        NetManager.getInstance().clearMsg();
    }
}
