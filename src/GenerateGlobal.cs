/*
 * Keeps a single global object: on Awake it instantiates globalPrefab only when no object tagged
 * Tags.globalName exists yet.
 */
using UnityEngine;

public class GenerateGlobal : MonoBehaviour {
    public GameObject globalPrefab;

    #region 方法
    void Awake()
    {


        GameObject globalGO = GameObject.FindGameObjectWithTag(Tags.globalName);
        if(globalGO == null)
        {
            Instantiate(globalPrefab);
        }

    }

    void Update () {

    }
    #endregion
}
