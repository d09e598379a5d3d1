/*
 * Two buttons measure elapsed game time. The first stores Time.time. The second adds the seconds
 * since that mark to the TimeManager's totalTime, which counts from 0 if the first was never
 * pressed, and pressing it twice adds overlapping spans.
 */
using UnityEngine;

public class testtime : MonoBehaviour {
    public TimeManager timeManager;
	// Use this for initialization
    private float curTime;

	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"记录时间1"))
        {
            curTime = Time.time;
            Debug.Log("curTime  " + curTime);
        }

        if (GUI.Button(new Rect(0,100,100,100),"计算时间"))
        {
            float dd = Time.time - curTime;
            Debug.Log("usetime  " + dd);
            timeManager.totalTime += dd;
        }
    }
}
