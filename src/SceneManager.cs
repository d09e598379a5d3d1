/*
 * Loads a scene by name through Application.LoadLevel, replacing the current scene.
 */
using UnityEngine;

public static class SceneManager
{
    public static void LoadLevel(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
}
