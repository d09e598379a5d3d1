/*
 * Drives the loading screen between scenes from GlobalController.toLevelName. A target is the
 * hall, a game scene (any name other than the hall or choose-role scenes), or neither. Awake
 * clears and requests the configs that target needs. Setting IsLoadConfigComplete to true starts
 * the Loading component. Start does that at once when no configs are needed; otherwise Update does
 * it when Utils reports the configs ready. When Loading signals completion, the new scene
 * activates delayTime seconds later.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Runtime;

public class LoadingController : MonoBehaviour {

    #region 变量
    public string loadingName;
    public float delayTime = 1;
    private AsyncOperation async;
    private Loading loading;
    private float minDis;
    private bool isLoadingProgress;
    private bool isLoadConfigComplete;
    #endregion

    #region 方法
    void Awake()
    {
        init();
    }
    /// <summary>
    /// Runs from Awake, so configs are already cleared and requested before Start and Update check
    /// them.
    /// </summary>
    void init()
    {
        if(isToHall())
        {
            Utils.clearGameConfigs();
            GlobalController.instance.utils.initHallConfigs();
            
        }
        else
        {
            Utils.clearHallConfig();      
        }

        if(isToGame())
        {
            GlobalController.instance.utils.initGameConfigs();
         
        }

        // Unloads unreferenced assets and forces a collection after the configs are cleared,
        // before the next scene starts loading.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Only game targets set isLoadingProgress and stop the background audio; the hall and
        // choose-role scenes return early.
        if (!isToGame())
        {
            isLoadingProgress = false;
            return;
        }
        else
        {
            isLoadingProgress = true;
        }
        AudioManager.getInstance().stopBg();
    }

    bool isToHall()
    {
        return GlobalController.toLevelName == Flag.HallSceneName;
    }
    /// <summary>
    /// Any name that is neither the hall nor the choose-role scene counts as a game, including an
    /// unknown level name.
    /// </summary>
    bool isToGame()
    {
        if(GlobalController.toLevelName == Flag.HallSceneName || GlobalController.toLevelName == Flag.chooseRoleSceneName)
        {
            return false;
        }
        return true;
    }

    void Start () {
        loading = this.gameObject.GetComponent<Loading>();
        loading.loadingComplete += new EventHandler(loading_loadingComplete);

        // Choose-role is neither hall nor game, so it sets true here and starts loading at once.
        // Hall and game targets set false and wait for Update.
        IsLoadConfigComplete = !(isToHall() || isToGame());
    }

    public void beginLoad()
    {
        load();
        
    }
    /// <summary>
    /// Downloads the level bundle named "v" plus the level name plus ".unity3d" from
    /// Utils.getScenePath, with cache version 6. It stores the bundle in Utils.bundle before
    /// loading. On a download error it stops without loading.
    /// </summary>
    IEnumerator loadScene()
    {
        string url = Path.Combine(Utils.getScenePath(), "v" + GlobalController.toLevelName + ".unity3d");
        WWW download = WWW.LoadFromCacheOrDownload(url, 6);
        yield return download;
        if (download.error != null)
        {
                yield break;
        }
        if (download.isDone)
        {
            Utils.bundle = download.assetBundle;
            load();
        }
    }

    public bool IsLoadConfigComplete
    {
        get { return isLoadConfigComplete; }
        // Every assignment of true calls beginLoad, even when the value is already true. Callers
        // must check the current value first, as Update does.
        set {
            isLoadConfigComplete = value;
            if(isLoadConfigComplete)
            {
                beginLoad();
            }
        }
    }

    /// <summary>
    /// Keeps the held AsyncOperation from Loading so delayIn can release it after delayTime
    /// seconds.
    /// </summary>
    void loading_loadingComplete(object sender, EventArgs e)
    {
        async = sender as AsyncOperation;
        StartCoroutine(delayIn(delayTime));
    }
    public void load()
    {
        loading.loadName = GlobalController.toLevelName;
        loading.beginLoad();
    }
    void Update()
    {

        // Polled each frame because readiness is reported by Utils. The !IsLoadConfigComplete
        // check makes the load start only once.
        if (isToHall() && Utils.isHallConfigReady() && !IsLoadConfigComplete)
        {
            IsLoadConfigComplete = true;
        }
        if (isToGame() && Utils.isGameConfigReady() && !IsLoadConfigComplete)
        {
            IsLoadConfigComplete = true;
        }
        if(!isLoadingProgress)
        {
            return;
        }

    }
    IEnumerator delayIn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        async.allowSceneActivation = true;
    }
    #endregion
}
