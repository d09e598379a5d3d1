// Stands in for Unity's Resources: assets the start registered by path.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return PlayerLoop.loadResource(path);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { m_isDone = true, m_progress = 1f };
        }
    }
}
