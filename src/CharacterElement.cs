using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// One piece of a character (its base, or a dress piece such as "hair_0") and the bundle under
/// assetbundles/ whose main asset is the piece's model. The model is loaded on request and kept
/// until unload.
/// </summary>
[Serializable]
public class CharacterElement
{
    public string characterName;
    public string name;
    public string bundleName;

    private GameObject obj;
    private bool isLoading;
    private bool isLoaded;
    private bool isFailed;

    public GameObject Obj
    {
        get { return obj; }
    }

    /// <summary>
    /// True once the bundle was read (or failed to read) and its model is still there.
    /// </summary>
    public bool IsLoaded
    {
        get { return isLoaded && (isFailed || obj != null); }
    }

    public void requestLoad()
    {
        if (IsLoaded || isLoading)
        {
            return;
        }
        GlobalController.instance.StartCoroutine(load());
    }

    public IEnumerator load()
    {
        while (isLoading)
        {
            yield return null;
        }
        if (IsLoaded)
        {
            yield break;
        }
        isLoading = true;
        WWW www = new WWW(Path.Combine(Utils.getPlatformPath("assetbundles"), bundleName));
        yield return www;
        isFailed = www.error != null;
        if (isFailed)
        {
            Debug.Log("www.error   " + www.error);
        }
        else
        {
            AssetBundle bundle = www.assetBundle;
            obj = bundle.mainAsset as GameObject;
            // Unload(false) keeps the model; it is freed once unload drops it.
            bundle.Unload(false);
        }
        www.Dispose();
        isLoaded = true;
        isLoading = false;
    }

    public void unload()
    {
        obj = null;
        isLoaded = false;
        isFailed = false;
    }
}
