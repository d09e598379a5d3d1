// Stands in for Unity's AsyncOperation (scene loads, UnloadUnusedAssets) and AssetBundleRequest.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string m_sceneName;
        internal bool m_isDone;
        internal float m_progress;

        public bool isDone { get { return m_isDone; } }

        public float progress { get { return m_progress; } }

        public bool allowSceneActivation { get; set; } = true;
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
