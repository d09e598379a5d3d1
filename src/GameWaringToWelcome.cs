/*
 * On start, waits delayTime seconds (two by default), then loads the scene named by
 * Flag.WelcomeSceneName.
 */
using UnityEngine;

public class GameWaringToWelcome : MonoBehaviour {

    #region 变量
    public float delayTime = 2;
    #endregion

    #region 方法


    void Start () {

        Invoke("toWelcome", delayTime);

    }
	
	// Update is called once per frame
	void Update () {
	
	
	}

    void toWelcome()
    {
        Application.LoadLevel(Flag.WelcomeSceneName);
    }



    #endregion
}
