using UnityEngine;
using DG.Tweening;

/// <summary>
/// Debug button that logs a win rate formatted as a percent.
/// </summary>
public class testsl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"打印胜率 "))
        {
            

            // The "%" format multiplies by 100, so 0.3333333 becomes "33.33%".
            string percent = (0.3333333F).ToString("0.##%");
            Debug.Log(percent);

        }
    }
}
