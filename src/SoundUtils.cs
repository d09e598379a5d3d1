/*
 * Loads audio clips from asset bundles and hands each one out through sound_completeEvent, with
 * the clip as sender. setSound loads one bundle by name from the cache and passes null event args.
 * setQueueSound queues motion args and loads them one at a time, passing the args along with the
 * clip. Both paths share isDoing, so a setSound call made while any load is running is dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;

public class SoundUtils : MonoBehaviour
{
    /// <summary>
    /// True while a load coroutine is running; it is cleared on both error and success.
    /// </summary>
    private bool isDoing = false;
    public Queue<MotionEventArgs> sounds = new Queue<MotionEventArgs>();

    public event System.EventHandler<MotionEventArgs> sound_completeEvent;

    public void setSound(string bundleName)
    {
        if (isDoing)
        {
            return;
        }

        isDoing = true;
        StartCoroutine(init(bundleName));
    }

    public void setQueueSound(MotionEventArgs motionArgs)
    {
        sounds.Enqueue(motionArgs);
        startSetSound();
    }

    private void startSetSound()
    {
        if (isDoing)
        {
            return;
        }

        // An empty queue leaves isDoing false, so the next setQueueSound starts loading right
        // away.
        if (sounds.Count == 0)
        {
            return;
        }

        isDoing = true;
        MotionEventArgs motionArgs = sounds.Dequeue();
        StartCoroutine(initQueueSound(motionArgs));
    }

    IEnumerator initQueueSound(MotionEventArgs motionArgs)
    {
        // The URL is the sound path plus roleId, "~", the bundle name and ".assetbundle". For
        // example, role "r1" and name "wave" give "r1~wave.assetbundle".
        WWW www = new WWW(Utils.getSoundPath() + getSoundName(motionArgs.RoleId, motionArgs.BundleName));
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("www.error  !!!!!!!!!!!!!!!!!! " + www.error);
            // A failed load is skipped so the rest of the queue still loads.
            isDoing = false;
            startSetSound();
            yield break;
        }

        AssetBundle bundle = www.assetBundle;//每次播放声音的时加载的？
        AudioClip clip = bundle.mainAsset as AudioClip;
        // The flag is cleared before the event is raised, so a handler that queues another sound
        // starts its load at once.
        isDoing = false;

        if (sound_completeEvent != null)
        {//把clip和动作相关的信息传过去
            sound_completeEvent(clip, motionArgs);
        }

        //解除加载的assetbundle,释放内存
        bundle.Unload(false);

        // Moves on to the next queued entry after the bundle is unloaded.
        startSetSound();
    }

    IEnumerator init(string bundleName)
    {
        // The bundle is fetched through the cache at version 5.
        WWW www = WWW.LoadFromCacheOrDownload(Utils.getSoundPath() + bundleName, 5);
        yield return www;
        if (www.error != null)
        {
            // On error no event is raised; only the flag is reset.
            isDoing = false;
            yield break;
        }

        AssetBundle bundle = www.assetBundle;//每次播放声音的时加载的？
        AudioClip clip = bundle.mainAsset as AudioClip;
        isDoing = false;
        if (sound_completeEvent != null)
        {//进入新房间只播放大厅的声音
            sound_completeEvent(clip, null);
        }

        //解除加载的assetbundle,释放内存
        bundle.Unload(false);
    }


    /// <summary>
    /// 根据roleId 和 登录时的动作name获取bundlename
    /// </summary>
    /// <returns></returns>
    private string getSoundName(string roleId, string soundName)
    {
        return roleId + "~" + soundName + ".assetbundle";
    }
}
