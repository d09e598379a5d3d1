/*
 * When the component starts, loads an NGUI atlas from a bundle in StreamingAssets/thumbAltas and
 * assigns it to testsprite.
 */
using UnityEngine;
using System.Collections;

public class testgetab : MonoBehaviour {

    public UISprite testsprite;
	// Use this for initialization
	void Start () {
        MyTest();
	}

   void MyTest()
    {
        StartCoroutine(test());
    }

    IEnumerator test()
    {
        WWW www = new WWW(getMyMotionPath() + "boyThumbAltas.assetbundle");
        Debug.Log(getMyMotionPath() + "boyThumbAltas.assetbundle");
        yield return www;

        AssetBundle bundle = www.assetBundle;

        GameObject obj = (GameObject)bundle.mainAsset;

        UIAtlas altas = obj.GetComponent<UIAtlas>();

        testsprite.atlas = altas;

        // Unload(false) frees the bundle but keeps the atlas that was just assigned.
        bundle.Unload(false);
        www.Dispose();
    }

   public string getMyMotionPath()
   {
       string path = System.IO.Path.Combine(Application.streamingAssetsPath, "thumbAltas/");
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
