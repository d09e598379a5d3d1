using UnityEngine;
using System;

/// <summary>
/// Splits a name on ']' and drops empty parts.
/// </summary>
public class testsplitenum : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        string name = "张三";
        // A name without ']' comes back as a single element.
        string[] nameArray = name.Split(new char[] { ']' }, StringSplitOptions.RemoveEmptyEntries);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
