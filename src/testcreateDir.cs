/*
 * Buttons run file I/O under Application.persistentDataPath and show the results in label_des.
 * Start builds the paths. The file buttons work inside destDir, so the CreateDirectory button has
 * to run first. 3.txt is created, checked and deleted, while 4.txt is written and read back. The
 * right column builds a nested folder path and checks whether that folder exists.
 */
using UnityEngine;
using System.IO;

public class testcreateDir : MonoBehaviour {

    string filePath;
    string outfilepath;
    string dir;

    public UILabel label_des;

    string destDir;

    string directoryName;

    // Use this for initialization
    void Start() 
    {
        filePath = Path.Combine(Application.streamingAssetsPath, "resources.zip");

        dir = Application.persistentDataPath;

        outfilepath = Path.Combine(dir, "resources.zip");


        destDir = Path.Combine(dir, "test"); 
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "CreateDirectory"))
        {
            // Does nothing if the folder already exists.
            Directory.CreateDirectory(destDir);
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "是否有目录"))
        {
            bool ishave =Directory.Exists(destDir);

            label_des.text = ishave + "";
        }


        if (GUI.Button(new Rect(0, 200, 100, 100), "创建文件"))
        {
            string filepath = Path.Combine(destDir, "3.txt");


            // Creates 3.txt, or cuts an existing one to zero bytes; Close releases the file handle
            // at once.
            FileStream fileStream = File.Create(filepath);

            fileStream.Close();
        }



        if (GUI.Button(new Rect(0, 300, 100, 100), "是否有文件"))
        {
            string filepath = Path.Combine(destDir, "3.txt");
            bool ishave = File.Exists(filepath);

            label_des.text = ishave + "";
        }


        //写文件
        if (GUI.Button(new Rect(0, 400, 100, 100), "写文件"))
        {
            string filepath = Path.Combine(destDir, "4.txt");

            using (FileStream fileStream = File.Create(filepath))
            {
                // Disposing the writer flushes the text and closes fileStream; File.Create
                // truncates any earlier 4.txt, so each click leaves only this string in it.
                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                {
                    streamWriter.Write("qrweqwewewe");
                }
            }
        }

        //读文件
        if (GUI.Button(new Rect(0, 500, 100, 100), "获取文件内容"))
        {
            string filepath = Path.Combine(destDir, "4.txt");

            // Throws when 4.txt or its folder is missing.
            using (FileStream fileStream = File.OpenRead(filepath))
            {
                using (StreamReader streamReader = new StreamReader(fileStream))
                {
                   string _temp= streamReader.ReadToEnd();

                   label_des.text = _temp;
                }
            }
        }



        //删除文件
        if (GUI.Button(new Rect(0, 600, 100, 100), "删除文件"))
        {
            string filepath = Path.Combine(destDir, "3.txt");

            // Deleting a missing 3.txt does not throw, but a missing destDir does.
            File.Delete(filepath);
        }


        //获取路径
        if (GUI.Button(new Rect(100, 0, 100, 100), "获取合并目录"))
        {
            // GetDirectoryName drops the last segment; a forward slash is a separator on every
            // platform.
            string filepath = Path.Combine(dir, "testdir/testfile");

            directoryName = Path.GetDirectoryName(filepath);

            // persistentDataPath/testdir/testfile gives persistentDataPath/testdir, which is
            // created and shown.
            Directory.CreateDirectory(directoryName);
            label_des.text =  directoryName;
        }

        if (GUI.Button(new Rect(100, 100, 100, 100), "是否存在合并目录"))
        { 

            // directoryName stays null until the button above runs, and Directory.Exists(null)
            // returns false.
            bool ishave = Directory.Exists(directoryName);

            label_des.text = ishave + "";
        }

        if (GUI.Button(new Rect(100, 200, 100, 100), "是否存在合并目录"))
        {


            bool ishave = Directory.Exists(directoryName);

            label_des.text = ishave + "";
        }
    }
}
