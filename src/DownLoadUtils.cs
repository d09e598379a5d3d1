using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Fetches update files from the web host into the game's data folder, one at a time, then raises
/// downLoadCompleteEvent.
/// </summary>
public class DownLoadUtils : MonoBehaviour
{
    public event EventHandler downLoadCompleteEvent;

    /// <summary>
    /// Each entry is "relative path|md5" as version.xml lists it; the file is read from
    /// Utils.getWebHttp() + path and written to the same relative path in the data folder.
    /// </summary>
    public void downLoad(Queue<string> files)
    {
        StartCoroutine(mdownLoad(files));
    }

    IEnumerator mdownLoad(Queue<string> files)
    {
        while (files.Count > 0)
        {
            string fileName = files.Dequeue().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0];
            WWW www = new WWW(Utils.getWebHttp() + fileName);
            yield return www;

            string filePath = Utils.getFilePath(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllBytes(filePath, www.bytes);
            www.Dispose();
        }

        if (downLoadCompleteEvent != null)
        {
            downLoadCompleteEvent(this, EventArgs.Empty);
        }
    }
}
