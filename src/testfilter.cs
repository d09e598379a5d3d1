/*
 * The filter button checks a fixed sample text against three words through FilterWord.hasFilter
 * and logs the result. The gettxt button turns SensitiveWords.csv in streaming assets into a
 * comma-joined SensitiveWords.txt in the same folder.
 */
using UnityEngine;
using System.IO;
using FoundationHelper;

public class testfilter : MonoBehaviour {

    public string text;

    FoundationHelper.FilterWord filter;

    string[] words;

	// Use this for initialization
	void Start () {
        filter = new FoundationHelper.FilterWord();
        words = new string[] { "习近平", "江泽民", "无码"};
        
	}

    void gettxt()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "SensitiveWords.csv");

        // Row 0 is skipped as a header, and every other row needs at least two comma-separated
        // fields, or words[1] throws.
        string[] lines = System.IO.File.ReadAllLines(path);

        string str=string.Empty;
        for (int i = 0; i < lines.Length; i++)
        {
            if (i==0)
            {
                continue;
            }
            string[] words= lines[i].Split(new char[]{','});

            // Takes the second field and appends a comma, so the rows "1,foo" and "2,bar" give
            // "foo,bar,".
            str += words[1] + ",";
        }
         
        path = Path.Combine(Application.streamingAssetsPath, "SensitiveWords.txt");


        System.IO.File.WriteAllText(path, str);

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "filter"))
        {
            filter.SourctText = "江泽无大夫撒";

            bool msg = filter.hasFilter(words);


            Debug.Log("msg   " + msg);
        }


        if (GUI.Button(new Rect(0, 100, 100, 100), "gettxt"))
        {
            gettxt();
        }
    }

 
}
