using UnityEngine;
using DG.Tweening;

/// <summary>
/// Debug button that shows the custom tooltip with fixed text.
/// </summary>
public class testshowtip : MonoBehaviour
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
        if (GUI.Button(new Rect(0,0,100,100),"showtip"))
        {
            MyUIToolTip.Show("sdfsfdsfdsfdfdf");
        }
    }

}
