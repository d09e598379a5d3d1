using UnityEngine;

/// <summary>
/// Sends the get-all-dress request count times in one click to test repeated sends.
/// </summary>
public class testsendmuchmsg : MonoBehaviour {
    public int count = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"sendMSGReqGetAllDress"))
        {
            for (int i = 0; i < count; i++)
            {
                MSGSend.sendMSGReqGetAllDress();
            }
        }
    }
}
