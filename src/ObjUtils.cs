/*
 * Loads prefabs from asset bundles in a directory and reports each loaded main asset through
 * completeEvent. setObj loads a single bundle by name, while setQueueObj queues requests and loads
 * them one after another. Both paths share the isDoing flag, so only one load runs at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjUtils : MonoBehaviour
{
    public string dirName;//dress pet

    private bool isDoing;
    private string bundleName;
    private GameObject followObj;

    public event EventHandler<PetEventArgs> completeEvent;

    private Queue<PetEventArgs> objs = new Queue<PetEventArgs>();

    public void setObj(string bundleName, GameObject followObj = null)
    {
        // A call made while any load is in progress is dropped, not queued.
        if (isDoing)
        {
            return;
        }

        this.bundleName = bundleName;
        this.followObj = followObj;
        this.isDoing = true;
        string bn = bundleName + ".assetbundle";
        StartCoroutine(init(bn));
    }


    public void setQueueObj(PetEventArgs petEventArgs)
    {
        this.objs.Enqueue(petEventArgs);
        startSetObj();
    }

    private void startSetObj()
    {
        if (this.isDoing)
        {
            return;
        }

        if (objs.Count == 0)
        {
            return;
        }
        this.isDoing = true;
        PetEventArgs pea = objs.Dequeue();
        StartCoroutine(initQueuePet(pea));
    }

    private IEnumerator initQueuePet(PetEventArgs args)
    {
        // Queued loads use the download cache; on error the request is dropped, the flag is
        // cleared and the next queued item starts, so a failing bundle does not stall the queue.
        WWW www = WWW.LoadFromCacheOrDownload(getBasePath() + getBundleName(args.petId), 6);
        yield return www;
        if (www.error != null)
        {
            this.isDoing = false;
            startSetObj();
            yield break;
        }
        AssetBundle bundle = www.assetBundle;

        GameObject mobj = bundle.mainAsset as GameObject;
        args.obj = mobj;
        if (completeEvent != null)
        {
            completeEvent(this, args);
        }
        // Unload(false) frees the bundle but keeps the loaded objects, so the prefab handed to
        // listeners stays usable after the event returns.
        bundle.Unload(false);
        this.isDoing = false;
        startSetObj();
    }

    private string getBundleName(string bundleId)
    {
        return bundleId + ".assetbundle";
    }

    private IEnumerator init(string bundleName)
    {
        WWW www = new WWW(getBasePath() + bundleName);

        yield return www;
        if (www.error != null)
        {
            this.isDoing = false;
            yield break;
        }

        AssetBundle bundle = www.assetBundle;

        GameObject mobj = bundle.mainAsset as GameObject;

        PetEventArgs pea = new PetEventArgs()
        {
            obj = mobj,
            petId = this.bundleName,
            followObj = this.followObj
        };
        if (completeEvent != null)
        {
            completeEvent(this, pea);
        }
        bundle.Unload(false);
        this.isDoing = false;
    }

    public string getBasePath()
    {
        string path = Utils.getFilePath(this.dirName + "/");
        if (path.Contains("://"))
        {
            return path;
        }
        return "file://" + path;
    }
}

