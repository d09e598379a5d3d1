using UnityEngine;
using System.Collections;

public class testloadwww : MonoBehaviour {


    /// <summary>
    /// Absolute local path, so this only runs on a machine that has the file there.
    /// </summary>
    string filepath = "file://D:/boyThumbAltas.assetbundle";
	// Use this for initialization
	void Start () {
        StartCoroutine(initContentAltas());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator initContentAltas()
    {
        WWW www = new WWW(filepath);
        yield return www;

        // A failed or missing file gives an error and no bundle.
        if (www.error == null)
        {
            AssetBundle bundle = www.assetBundle;

            GameObject obj = (GameObject)bundle.mainAsset;

            UIAtlas altas = obj.GetComponent<UIAtlas>();
            bundle.Unload(false);
         }
        www.Dispose();
    }
}
