// Stands in for Unity's AssetBundle: a placeholder bundle whose main asset is what the start registered as "bundle/" + its key.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal static readonly HashSet<string> s_loaded = new HashSet<string>();

        readonly string m_key;
        Object m_mainAsset;

        AssetBundle(string key)
        {
            m_key = key;
            name = key;
        }

        // Unity refuses a second copy of a bundle that is still loaded.
        internal static AssetBundle open(string key)
        {
            if (!s_loaded.Add(key))
            {
                Debug.LogError("The AssetBundle '" + key + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            return new AssetBundle(key);
        }

        public Object mainAsset
        {
            get
            {
                if (m_mainAsset == null)
                {
                    m_mainAsset = PlayerLoop.buildAsset("bundle/" + m_key);
                    if (m_mainAsset == null)
                        m_mainAsset = PlayerLoop.buildAsset(() => new GameObject(m_key));
                }
                return m_mainAsset;
            }
        }

        public Object Load(string name)
        {
            return mainAsset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            s_loaded.Remove(m_key);
            if (unloadAllLoadedObjects && m_mainAsset != null)
                PlayerLoop.destroyNow(m_mainAsset);
            m_destroyed = true;
        }
    }
}
