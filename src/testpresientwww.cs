/*
 * A debug panel of on-screen buttons that checks where asset bundles are stored on the device and
 * tries loading one of them. AssetbundleBaseURL builds a file URL. In the Windows or macOS editor
 * it points at a folder next to the project's data path. On other platforms it points at an
 * assetbundles folder under persistent data. OnGUI checks for that folder and for one bundle file
 * on disk, shows whether the raw path already holds a scheme, and writes the built URL into
 * label_des. The last button starts testget1, which fetches the bundle through that URL with WWW
 * and shows either the first entry's bundleName or the error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class testpresientwww : MonoBehaviour
{
    public UILabel label_des;

	public static string AssetbundleBaseURL
    {
        get {
            //since it has some misteries that can't return the correct path of the persisten, we do this by this way.
            if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                // Application.dataPath ends in the Assets folder, so /../happy climbs to a folder
                // named happy that sits beside Assets.
                string url = "file://" + Application.dataPath + "/../happy";
                return Path.Combine(url, "assetbundles/");
            }
          

            string path = Path.Combine(Application.persistentDataPath, "assetbundles/");
            if(path.Contains("://"))
            {
                return path;
            }
            return "file://" + path;
        }
    }

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

    }



    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "是否存在assetbundles目录"))
        {
            string persistsPath = Path.Combine(Application.persistentDataPath, "assetbundles/");
            bool isHaveFile = Directory.Exists(persistsPath);
            // Concatenating with string.Empty turns the bool into the text True or False for the
            // label.
            label_des.text = isHaveFile + string.Empty;
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "是否存在CharacterElementDatabase.assetbundle"))
        {
            string persistsPath = Path.Combine(Application.persistentDataPath, "assetbundles/CharacterElementDatabase.assetbundle");
            
            bool isHaveFile = File.Exists(persistsPath);
            label_des.text = isHaveFile + string.Empty;
        }

        if (GUI.Button(new Rect(0, 200, 100, 100), "是否包含://"))
        {

            string persistsPath = Path.Combine(Application.persistentDataPath, "assetbundles/");
            bool isHave = persistsPath.Contains("://");
            label_des.text = isHave  + string.Empty;
        }


        if (GUI.Button(new Rect(0, 300, 100, 100), "获取路径"))
        {

            string persistsPath = AssetbundleBaseURL;
            label_des.text = persistsPath + string.Empty;
        }


        if (GUI.Button(new Rect(0, 400, 100, 100), "testget1"))
        {
            StartCoroutine(testget1());
        }
    }


	IEnumerator testget1()
    {
        WWW www = new WWW(Path.Combine(testpresientwww.AssetbundleBaseURL, "CharacterElementDatabase.assetbundle"));
		yield return www;
		// On failure the error text is shown and the WWW is disposed before leaving, so the bundle
		// is never read.
		if(www.error != null)
		{
			label_des.text = www.error;
			www.Dispose();
			yield break;
		}
		
		// The as cast yields null when the main asset is of another type, and content needs at
		// least one entry for index 0.
		CharacterElementHolder ceh = www.assetBundle.mainAsset as CharacterElementHolder;
		label_des.text = ceh.content[0].bundleName;
		// The bundle is unloaded so a second press can load it again.
		www.assetBundle.Unload(false);
		www.Dispose();
	}
	
}
