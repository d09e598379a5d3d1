using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds the name lists for random names. Each list is read from the .txt files in the folder its
/// Flag path names (a folder path, or a file path whose folder holds the numbered files); names
/// are separated by line breaks or commas.
/// </summary>
public class NameHelper : MonoBehaviour
{
    public string[] firstNames;
    public string[] maleNames;
    public string[] femaleNames;

    void Awake()
    {
        firstNames = readNames(Flag.firstNameFileDir);
        maleNames = readNames(Flag.secondNameMaleFileDir);
        femaleNames = readNames(Flag.secondNameFeMaleFileDir);
    }

    string[] readNames(string path)
    {
        string dir = Path.GetDirectoryName(Utils.getFilePath(path));
        List<string> ls_names = new List<string>();
        foreach (string file in Directory.GetFiles(dir, "*.txt"))
        {
            string[] names = File.ReadAllText(file).Split(new char[] { '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string name in names)
            {
                if (name.Trim().Length > 0)
                {
                    ls_names.Add(name.Trim());
                }
            }
        }
        return ls_names.ToArray();
    }
}
