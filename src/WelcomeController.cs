/*
 * Runs startup as a state machine in which assigning MWelcomeState starts that state's handler. On
 * a first run (no data directory or version file) it unpacks the bundled resources.zip into dir.
 * It then compares the local version with the server's version.xml. A higher whole-number part
 * means a reinstall from the bundled zip or a prompt about a big version. A higher fractional part
 * queues changed files for DownLoadUtils. After the download, or when nothing changed, it fetches
 * server.xml and starts local loading through WelcomeLoadingController. Start sets every path
 * before calling init, so the handlers can rely on them.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

public class WelcomeController : MonoBehaviour {
    /// <summary>
    /// 原本压缩包资源路径
    /// </summary>
    string originResourcePath;
    /// <summary>
    /// 解压缩和比较文件路径
    /// </summary>
    string outfilepath;
    /// <summary>
    /// 下载和解压目录
    /// </summary>
    string dir;
    /// <summary>
    /// 比较版本号文件
    /// </summary>
    string versionPath;

    /// <summary>
    /// None and Connect have no handler; every other state starts its step when assigned.
    /// </summary>
    public enum WelcomeState
    {
        None,
        FirstTimeInGame,
        Connect,
        VerifyVersion,
        UpdateResources,
        GetServerList,
        LoadingLocalResources
    }
    public UILabel label_des;
    public WelcomeLoadingController welcomeLoadingController;
    public DownLoadUtils downLoadUtils;

    private WelcomeState mWelcomeState ;

    /// <summary>
    /// Highest CurVersion in version.xml. It is written to the version file once downloads
    /// complete.
    /// </summary>
    private float serverVersion;
    /// <summary>
    /// Entries to download, each of the form name|rest, with at most one entry per name.
    /// </summary>
    Queue<string> queue_file = new Queue<string>();
    // Use this for initialization
    void Start () {

        originResourcePath = Path.Combine(Application.streamingAssetsPath, "resources.zip");



        downLoadUtils.downLoadCompleteEvent += new EventHandler(downLoadUtils_downLoadCompleteEvent);

        // In the editor, data lives in a happy folder beside the project's Assets folder; on
        // devices it goes under persistentDataPath.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            dir = Application.dataPath + "/../happy";
        }
        else
        {
            dir = Application.persistentDataPath;
        }

        outfilepath = Path.Combine(dir, "resources.zip");
        versionPath = Path.Combine(dir, "version.txt");

        init();
    }

    /// <summary>
    /// Unsubscribes first so a later completion cannot run this again. It then records
    /// serverVersion as the local version before fetching the server list.
    /// </summary>
    void downLoadUtils_downLoadCompleteEvent(object sender, EventArgs e)
    {
        downLoadUtils.downLoadCompleteEvent -= downLoadUtils_downLoadCompleteEvent;
        using (FileStream fs = File.Create(versionPath))
        {
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.Write(serverVersion);
            }
        }
        MWelcomeState = WelcomeState.GetServerList;

    }

    public WelcomeState MWelcomeState
    {
        get
        {
            return mWelcomeState;
        }

        // Each assignment runs the handler even when the state is unchanged. Handlers assign the
        // next state themselves, so the sequence advances through chained assignments.
        set
        {
            mWelcomeState = value;
            switch (mWelcomeState)
            {
                case WelcomeState.None:
                    break;
                case WelcomeState.FirstTimeInGame:
                    toFirstTimeInGame();
                    break;
                case WelcomeState.Connect:

                    break;
                case WelcomeState.VerifyVersion:
                    StartCoroutine(toVerifyVersion());
                    break;
                case WelcomeState.UpdateResources:
                    StartCoroutine(toUpdateResources());
                    break;
                case WelcomeState.GetServerList:
                    StartCoroutine(toGetServerList());
                    break;
                case WelcomeState.LoadingLocalResources:
                    StartCoroutine(toLoadingLocalResources());
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// With XmlResolver null, the parser does not fetch external entities or DTDs referenced by the
    /// downloaded XML.
    /// </summary>
    static XmlReaderSettings safeXmlSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.XmlResolver = null;
        return settings;
    }

    void toNone()
    {

    }
    void toFirstTimeInGame()
    {
        label_des.text = Flag.initing;
        StartCoroutine(getResources());
    }
    /// <summary>
    /// Compares the local version with the highest server version and branches to a reinstall, a
    /// file update or the server list.
    /// </summary>
    IEnumerator toVerifyVersion()
    {
        label_des.text = Flag.connecting;
        yield return new WaitForSeconds(0.5f);
        //加载XML文件
        WWW verWWW = new WWW(Utils.getWebHttp() + "version.xml");

        yield return verWWW;

        using (Stream xmlStream = new MemoryStream(verWWW.bytes))
        {
             XmlSerializer XS = new XmlSerializer(typeof(VersionConfigs));

            VersionConfigs vc = XS.Deserialize(XmlReader.Create(xmlStream, safeXmlSettings())) as VersionConfigs;
            Flag.appstoreUrl = vc.AppstoreUrl;
            label_des.text = Flag.verifying;
            yield return new WaitForSeconds(0.5f);
            // float.Parse throws if the version file does not hold a number in the current
            // culture's format, which stops the coroutine.
            float localVersion = float.Parse(File.ReadAllText(versionPath));
            serverVersion = vc.VersionConfigModel.Max((p) => { return p.CurVersion; });

            // Comparing truncated values separates big versions from small ones. Example: local
            // 1.3 against server 2.1 gives 1 against 2, a big update. Local 1.3 against server 1.5
            // gives 1 against 1 and falls through to the finer check.
            if ((int)serverVersion > (int)localVersion)
            {
                // A big update deletes every subdirectory of dir. Files directly in dir, including
                // the version file, stay.
                string[] dirs = Directory.GetDirectories(dir);
                if(dirs != null&&dirs.Length >0)
                {
                    foreach(var item in dirs)
                    {
                        Directory.Delete(item,true);
                    }
                }
                float appLocalVersion = -1;
                string filePath = Path.Combine(Application.streamingAssetsPath, "version.txt");
                // On platforms where streaming assets is a URL (containing "://"), File cannot
                // read it, so WWW is used instead.
                if (filePath.Contains("://"))
                {
                    WWW www = new WWW(filePath);
                    yield return www;
                    // TryParse sets the out value to 0 on failure, replacing the -1.
                    float.TryParse(www.text, out appLocalVersion);
                    www.Dispose();
                }
                else
                {
                    string tmpVersion = File.ReadAllText(filePath);
                    float.TryParse(tmpVersion, out appLocalVersion);
                }
                // When the app's bundled version equals the server's, the bundled zip is unpacked
                // again. Otherwise a big-version message is shown and the sequence stops here.
                if (appLocalVersion == serverVersion)
                {
                    GameDebug.Log("appLocalVersion == serverVersion");
                    MWelcomeState = WelcomeState.FirstTimeInGame;
                }
                else
                {
                    GlobalController.instance.msgBoxUtils.show(() => { return; },null, Flag.hasBigVersion);
                }

                verWWW.Dispose();
                yield break;
            }
            else if(serverVersion > localVersion)
            {
                // Gathers the file lists of every server entry newer than the local version, in
                // the order version.xml lists them.
                List<string[]> result = (from item in vc.VersionConfigModel
                                         where item.CurVersion > localVersion
                                         select item.Files).ToList<string[]>();
                List<string> ls_files = new List<string>();
                foreach (var item in result)
                {
                    for (int i = 0; i < item.Length; i++)
                    {
                        // The name is the text before the first '|'. A later entry with the same
                        // name replaces the earlier one. Example: "a|x" from 1.1 and then "a|y"
                        // from 1.2 leave only "a|y".
                        string fileName = item[i].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0];
                        string listedFile = (from listed in ls_files where listed.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0] == fileName select listed).FirstOrDefault();
                        if (listedFile != null)
                        {
                            ls_files.Remove(listedFile);
                        }
                        ls_files.Add(item[i]);
                    }
                }
                
                foreach (var item in ls_files)
                {
                    queue_file.Enqueue(item);
                }

                MWelcomeState = WelcomeState.UpdateResources;
                verWWW.Dispose();
                yield break;
            }
        }
        // Reached when the server is not newer; nothing is updated and the server list is fetched
        // next.
        verWWW.Dispose();
        MWelcomeState = WelcomeState.GetServerList;
    }
    IEnumerator toUpdateResources()
    {
        label_des.text = "正在更新资源...";
        yield return new WaitForSeconds(0.5f);
        // Progress continues in downLoadUtils_downLoadCompleteEvent once DownLoadUtils raises its
        // completion event.
        downLoadUtils.downLoad(queue_file);
    }
    IEnumerator toGetServerList()
    {
        label_des.text = Flag.gettingServerList;
        yield return new WaitForSeconds(0.5f);
        WWW www = new WWW(Utils.getWebHttp() + "server.xml");
        yield return www;
        using (MemoryStream stream = new MemoryStream(www.bytes))
        {

            XmlSerializer s = new XmlSerializer(typeof(ServerConfigs));

            // The server list is kept on Flag for use after this scene.
            Flag.serverConfigs = s.Deserialize(XmlReader.Create(stream, safeXmlSettings())) as ServerConfigs;
            MWelcomeState = WelcomeState.LoadingLocalResources;
        }
        www.Dispose();
    }
    IEnumerator toLoadingLocalResources()
    {
        label_des.text = Flag.loadingResources;
        // Waits one frame, then initialises utils, starts the held scene load and initialises
        // CharacterGenerator, in that order.
        yield return null;
     
        GlobalController.instance.utils.init();

        welcomeLoadingController.load();
        CharacterGenerator.initToUse();
    }

    public void init()
    {
        // Both the directory and the version file must exist; if either is missing, the run counts
        // as the first.
        bool dirIsExist = Directory.Exists(dir) && File.Exists(versionPath);
        if (!dirIsExist)
        {
            MWelcomeState =  WelcomeState.FirstTimeInGame;
            return;
        }
        MWelcomeState = WelcomeState.VerifyVersion;
    }
    /// <summary>
    /// Copies or downloads resources.zip into dir, unzips it there, deletes the zip and moves to
    /// VerifyVersion.
    /// </summary>
    IEnumerator getResources()
    {
        yield return new WaitForSeconds(0.1f);
        
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        //以www加载
        if (originResourcePath.Contains("://"))
        {
            WWW www = new WWW(originResourcePath);
            yield return www;
            
            if (www.isDone)
            {
                //输出解压后的文件
                File.WriteAllBytes(outfilepath, www.bytes);
                
                yield return new ZipClass().UnZip(outfilepath, dir);
                File.Delete(outfilepath);
                MWelcomeState = WelcomeState.VerifyVersion;
            }
        }
        else
        {
            File.Copy(originResourcePath, outfilepath, true);
            yield return new ZipClass().UnZip(outfilepath, dir);
            File.Delete(outfilepath);
            MWelcomeState = WelcomeState.VerifyVersion;

        }


    }

}
