using System;
using UnityEngine;

/// <summary>
/// Logs a die roll from 1 to 6 every frame.
/// </summary>
public class testrandom : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A new Random each frame is seeded from the clock, so frames close together can repeat a
        // value.
        System.Random rnd = new System.Random();
        Debug.Log(rnd.Next(1, 7));
    }
}
