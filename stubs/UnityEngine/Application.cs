// Stands in for Unity's Application: a desktop player's platform and folders, level loading, and opening an address.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string dataPath { get { return PlayerLoop.DataPath; } }

        public static string persistentDataPath { get { return PlayerLoop.PersistentDataPath; } }

        public static string streamingAssetsPath { get { return PlayerLoop.StreamingAssetsPath; } }

        public static string loadedLevelName { get { return PlayerLoop.s_loadedLevelName; } }

        // The load happens at the end of the frame.
        public static void LoadLevel(string name)
        {
            PlayerLoop.requestLoad(name, false);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return PlayerLoop.requestLoad(levelName, true);
        }

        public static void OpenURL(string url)
        {
            PlayerLoop.urlOpened(url);
        }
    }
}
