/*
 * On a button press, writes an md5.txt into each subfolder of the md5s folder one level above
 * Application.dataPath. The file lists each top-level file in that subfolder as a tagged path|hash
 * line, and CalcFileHash computes each hash.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

public class genmd5 : MonoBehaviour {

	public List<string> ls_files;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0,0,100,100), "获取本地md5")) {
			string[] subDirs = Directory.GetDirectories(getDestDir());
			foreach(var subDir in subDirs) 
			{
				string outPutFile = Path.Combine(subDir, "md5.txt");
				// The old md5.txt is deleted before the files are listed, so it is not hashed into
				// the new one.
				if(File.Exists(outPutFile))
				{
					File.Delete(outPutFile);
				}
				var files = Directory.GetFiles(subDir);

				using (var sw = File.Open(outPutFile, FileMode.OpenOrCreate))
				{
					using (var writer = new StreamWriter(sw))
					{
						foreach (string file in files)
						{
							string md5 = CalcFileHash(file);
							// Strips the md5s root and its separator, so .../md5s/a/b.png becomes
							// a/b.png, with backslashes turned into slashes.
							string shortFile = file.Remove(0, getDestDir().Length + 1).Replace('\\', '/');
							string itemStr = "<MFiles>" + shortFile + "|" + md5 + "</MFiles>";
							writer.WriteLine(itemStr);
						}
					}
				}
			}
		}
	}

private string getDestDir()
    {
        return Application.dataPath + "/../md5s";
    }

    private string getDestFilePath(string fileName)
    {
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return Path.Combine(getDestDir(), fileName);
        }
        else
            return Path.Combine(Application.persistentDataPath, fileName);
    }

	public static string CalcFileHash(string filePath)
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes;
		using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096))
			hashBytes = md5.ComputeHash(stream);
		// Gives uppercase hex byte pairs joined by hyphens, not a bare hex string.
		return BitConverter.ToString(hashBytes);
	}

}
