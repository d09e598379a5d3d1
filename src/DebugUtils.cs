/*
 * Extension method that writes each element of any non-generic sequence to the Unity console with
 * Debug.Log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class DebugUtils
{

    public static void print(this IEnumerable ie)
    {
        IEnumerator ielor = ie.GetEnumerator();
        while (ielor.MoveNext())
        {
            Debug.Log(ielor.Current);
        }
    }
}
