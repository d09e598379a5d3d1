/*
 * Passes a message unchanged to Unity's console log as one entry.
 */
using UnityEngine;

public static class GameDebug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
