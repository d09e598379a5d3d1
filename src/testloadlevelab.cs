/*
 * A button starts a coroutine that loads the map_forest scene bundle from StreamingAssets through
 * the WWW cache and then loads level map_forest_1 asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class testloadlevelab : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "testloadabasync"))
        {
            StartCoroutine(testloadabasync());

        }
    }

    IEnumerator testloadabasync()
    {
        string url = getPath();

        // Version 5 keys the cache: the same url and version reuse the cached bundle, and a new
        // number downloads it again.
        WWW download = WWW.LoadFromCacheOrDownload(url, 5);

        yield return download;

        if (download.error != null)
        {
            Debug.LogError(download.error);
            yield break;
        }

        // The bundle must stay loaded for LoadLevelAsync to find a scene stored in it by name.
        AssetBundle bundle = download.assetBundle;

        AsyncOperation async = Application.LoadLevelAsync("map_forest_1");

        yield return async;

    }

    public string getPath()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "scenes/map_forest.unity3d");
        if (path.Contains("://"))
        {
            return path;
        }
        else
        {
            return "file://" + path;
        }
    }
}
