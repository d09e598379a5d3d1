using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads background atlas bundles one at a time in request order; completeEvent gets the UIAtlas
/// as sender and the request as its args.
/// </summary>
public class AtlasUtils : MonoBehaviour
{
    private bool isDoing;

    public event EventHandler<MotionEventArgs> completeEvent;

    private Queue<MotionEventArgs> atlases = new Queue<MotionEventArgs>();

    public void setQueueAtlas(MotionEventArgs motionArgs)
    {
        atlases.Enqueue(motionArgs);
        startSetAtlas();
    }

    private void startSetAtlas()
    {
        if (isDoing)
        {
            return;
        }

        if (atlases.Count == 0)
        {
            return;
        }
        isDoing = true;
        MotionEventArgs motionArgs = atlases.Dequeue();
        StartCoroutine(initQueueAtlas(motionArgs));
    }

    private IEnumerator initQueueAtlas(MotionEventArgs motionArgs)
    {
        // Bundle file name is "bundleName.assetbundle" under the background path.
        WWW www = new WWW(Utils.getBackgroundPath() + getBundleName(motionArgs.BundleName));
        yield return www;
        // A failed download is skipped so the rest of the queue still loads.
        if (www.error != null)
        {
            isDoing = false;
            startSetAtlas();
            yield break;
        }
        AssetBundle bundle = www.assetBundle;

        GameObject obj = bundle.mainAsset as GameObject;
        UIAtlas atlas = obj.GetComponent<UIAtlas>();
        if (completeEvent != null)
        {
            completeEvent(atlas, motionArgs);
        }
        bundle.Unload(false);
        isDoing = false;
        startSetAtlas();
    }

    private string getBundleName(string bundleName)
    {
        return bundleName + ".assetbundle";
    }
}
