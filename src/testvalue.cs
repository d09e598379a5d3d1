using UnityEngine;
using DG.Tweening;

/// <summary>
/// Debug button that logs the popup list's selected value.
/// </summary>
public class testvalue : MonoBehaviour
{
    public UIPopupList poplist;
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
        if (GUI.Button(new Rect(0,0,100,100),"当前选择值"))
        {
            Debug.Log(poplist.value);
        }
    }
}
