using UnityEngine;
using DG.Tweening;

/// <summary>
/// Placeholder button; the click does nothing.
/// </summary>
public class testtoappstore : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"toappstore"))
        {
        }
    }
}
