/*
 * Shows the welcome loading bar. Progress is Utils.currentInitProgress plus one when Loading
 * signals the scene is ready, out of totalAllProgress (37 by default). The icon follows the bar's
 * filled edge. When progress reaches the total, the held scene may activate and Flag.hasEnter is
 * set. On a later visit, init progress starts at the total minus one, so only the scene load
 * remains.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class WelcomeLoadingController : MonoBehaviour {
    public int curWWWProgress;
    public int curAsyncProgress;
    public int totalAllProgress = 37;
    public float delayTime = 1;
    private int currentProgress;
    public UITexture loading_Texture;
    public string loadingName;

    private AsyncOperation async;
    public Loading loading;
    public UISprite sprite_icon;
    private float minDis;

    // Use this for initialization
    void Start () {

        // The icon's starting x is the minimum: it stays put until the filled width passes it.
        minDis = sprite_icon.transform.localPosition.x;
        loading.loadingComplete += new EventHandler(loading_loadingComplete);
        if (Flag.hasEnter)
        {
            Utils.currentInitProgress = totalAllProgress -1;
        }
    }
    void loading_loadingComplete(object sender, EventArgs e)
    {
        // Keeps the held operation and adds the one progress unit owed to the scene load.
        async = sender as AsyncOperation;
        curAsyncProgress++;
    }
    public void load()
    {
        loading.gameObject.SetActive(true);
        loading.loadName = loadingName;
        loading.beginLoad();
    }
    void Update()
    {
        curWWWProgress = Utils.currentInitProgress;
        currentProgress = curWWWProgress + curAsyncProgress;
        // Example: 20 of 37 gives a fill of about 0.54; on a 600-wide texture the filled width is
        // about 324.
        loading_Texture.fillAmount = (float)currentProgress / totalAllProgress;
        float curDis = loading_Texture.width * loading_Texture.fillAmount;
        if (curDis < minDis)
        {
            return;
        }
        sprite_icon.transform.localPosition = new Vector3(curDis, sprite_icon.transform.localPosition.y, sprite_icon.transform.localPosition.z);
        // Activation needs progress exactly equal to the total. This check is skipped while the
        // filled width is still below minDis.
        if (currentProgress == totalAllProgress)
        {
            Debug.Log("currentProgress == totalAllProgress  " + currentProgress);
            async.allowSceneActivation = true;
            Flag.hasEnter = true;
        }
          

    }
    IEnumerator delayIn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        async.allowSceneActivation = true;
    }
    /// <summary>
    /// Editor context-menu command. It deletes the password and server id keys only when the
    /// account key is present.
    /// </summary>
    [ContextMenu("清除账号信息")]
    public void clearAccount()
    {
        if (PlayerPrefs.HasKey(Flag.accountFlag))
        {
            PlayerPrefs.DeleteKey(Flag.accountFlag);
            PlayerPrefs.DeleteKey(Flag.passwordFlag);
            PlayerPrefs.DeleteKey(Flag.serverIdFlag);
        }
    }
}
