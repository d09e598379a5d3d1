/*
 * On a button press, shows in the label how many .txt files the directory from Utils.getFilePath
 * holds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.IO;
public class testDir : MonoBehaviour {

		public UILabel label;

	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 100), "获取目录文件"))
		{
			var targetPath = Utils.getFilePath(Flag.firstNameFileDir);
			var files = Directory.GetFiles(targetPath, "*.txt");
			label.text = files.Length+string.Empty;
			
		}
	}
}
