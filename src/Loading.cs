/*
 * Loads the scene named loadName asynchronously but holds back its activation, publishing a 0–100
 * progress value while it loads. When loading reaches the hold point it raises loadingComplete
 * with the AsyncOperation as the sender, and the subscriber decides when to let the scene
 * activate.
 */
using UnityEngine;
using System.Collections;
using System;

public class Loading : MonoBehaviour {
    #region 变量
    public string loadName;
    private float time;
    public Texture2D[] animations;
    private int nowFram;
    private AsyncOperation async;
    public int progress;
    public event EventHandler loadingComplete;
    #endregion

    #region 方法
    void Start()
    {
    }
    public void beginLoad()
    {
        StartCoroutine(FadeScene());
    }

    public IEnumerator FadeScene()
    {
        async = Application.LoadLevelAsync(loadName);
        // While activation is held, Unity stops progress at 0.9 and isDone stays false, so the
        // loop ends on the 0.9 threshold.
        async.allowSceneActivation = false;
        while (!async.isDone && async.progress < 0.9f)
        {
            progress = (int)(async.progress * 100);
            yield return null;
        }
        // Forced to 100 because the reported progress never passes 90 while activation is held.
        progress = 100;
        Debug.Log("loading Complete!   " + loadName);
        if (loadingComplete != null)
        {
            loadingComplete(async, null);
        }

    }
    #endregion
}
