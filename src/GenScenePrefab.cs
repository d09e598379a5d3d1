/*
 * On Start, loads the shared scene prefab from Resources and instantiates one copy of it.
 */
using UnityEngine;

public class GenScenePrefab : MonoBehaviour
{

    void Start()
    {
        genScenePrefab();
       
    }

    public void genScenePrefab()
    {
        GameObject go_scene = GlobalController.instantiateScene();
        Instantiate(go_scene);
    }
}
