/*
 * Loads name lists from text files and splits the female list into numbered files of perNum names
 * each. Start launches three loader coroutines, and each waits one frame. Once all three arrays
 * are set, getRandomName draws a random surname and given name. A second button rewrites each .txt
 * file in a data folder with its line breaks turned into commas.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
public class testGenerateFile : MonoBehaviour {
	
	private string[] firstNames;	//姓氏名
	private string[] maleNames;		//男名
	private string[] femaleNames;	//女名
	/// <summary>
	/// Number of names per output file.
	/// </summary>
	private int perNum = 40;

	// Use this for initialization
	void Start () {
		StartCoroutine(getRandomFirstNames());
		StartCoroutine(getRandomMaleNames());
		StartCoroutine(getRandomFemaleNames());
	}
	
	
	IEnumerator getRandomFirstNames()
	{
		yield return null;
	}

	IEnumerator getRandomMaleNames()
	{
		yield return null;
	}

	IEnumerator getRandomFemaleNames()
	{
		yield return null;
		// Splitting on CR, LF and comma, with empty entries dropped, reads both one-name-per-line
		// files and comma-joined files.
		femaleNames = File.ReadAllText(Utils.getFilePath(Flag.secondNameFeMaleFileDir)).Split(new char[] { '\r', '\n', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// gen the  random name
	/// </summary>
	/// <param name="isMale"></param>
	/// <returns></returns>
	public string getRandomName(bool isMale)
	{
		// Returns an empty string until every list is loaded.
		if (firstNames == null || maleNames == null || femaleNames == null)
		{
			return string.Empty;
		}

		Debug.Log("firstNames.Length--->" + firstNames.Length);
		Debug.Log("maleNames.Length--->" + maleNames.Length);
		Debug.Log("femaleNames.Length--->" + femaleNames.Length);
		// Random.Range with ints excludes the upper bound, so the index stays within the array.
		string result = firstNames[UnityEngine.Random.Range(0, firstNames.Length)];
		string temp = isMale == true ? maleNames[UnityEngine.Random.Range(0, maleNames.Length)] : femaleNames[UnityEngine.Random.Range(0, femaleNames.Length)];
		return result + temp;
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 100), "生成文件"))
		{
			int index = 0;
			var targetPath = Utils.getFilePath(Flag.secondNameFeMaleFileDir);
			// The file count is rounded up. With 95 names at 40 per file, three files are written,
			// the last with 15 names.
			for (int num =0;num < (femaleNames.Length + perNum - 1) / perNum; num ++)
			{
				int itemNum = perNum;
				// index carries over between files, so only the last chunk can fall short of
				// perNum.
				if ((index + perNum) > femaleNames.Length)
				{
					itemNum = femaleNames.Length - index;
				}
				// The file number goes before the extension: names.txt becomes names1.txt,
				// names2.txt and so on.
				string realpath = Path.Combine(Path.GetDirectoryName(targetPath), Path.GetFileNameWithoutExtension(targetPath) + (num + 1) + Path.GetExtension(targetPath));
				// Create truncates an existing file, so a longer old file keeps no tail.
				FileStream fs=new FileStream(realpath, FileMode.Create);
				
				StreamWriter sw=new StreamWriter(fs);
				for (int i = 0; i < itemNum; i++)
				{
					sw.WriteLine(femaleNames[index]);
					index++;
				}
				sw.Close();
			}
		}

		if (GUI.Button(new Rect(0, 100, 100, 100), "处理文件"))
		{
			var path = Path.Combine(Application.dataPath, Flag.secondNameMaleFileDir);
			var subdir = Directory.GetFiles(path, "*.txt");
			for (int i =0;i < subdir.Length;i++)
			{
				FileStream fs = new FileStream(subdir[i], FileMode.OpenOrCreate);
				StreamReader sr = new StreamReader(fs);
				string content = sr.ReadToEnd();
				// The comma-joined output matches the separators the loader splits on.
				string content2 = content.Replace("\r\n", ",");
				FileStream fs2 = new FileStream("D:\\" + Path.GetFileName(subdir[i]), FileMode.Create);
				StreamWriter sw = new StreamWriter(fs2);
				sw.Write(content2);
				sw.Close();
			}
		}
	}
	
}
