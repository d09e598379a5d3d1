// Stands in for Unity's player loop: the hooks a console start uses to register scenes and resources, run frames and feed input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> s_resources = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> s_resourceCache = new Dictionary<string, Object>();
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> s_loads = new List<AsyncOperation>();
        static readonly List<GameObject> s_pendingSync = new List<GameObject>();
        static int s_buildDepth;
        static int s_assetDepth;
        // while the app is in the background, as on a device, no frame runs and game time stands still
        static bool s_paused;
        internal static string s_loadedLevelName = "";

        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        public static string PersistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");

        public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets");

        public static void RegisterScene(string sceneName, Action build)
        {
            s_scenes[sceneName] = build;
        }

        public static void RegisterResource(string path, Func<Object> build)
        {
            s_resources[path] = build;
            s_resourceCache.Remove(path);
        }

        // Loads the first scene right away.
        public static void LoadScene(string name)
        {
            if (!s_scenes.ContainsKey(name))
                throw new ArgumentException("no scene registered as " + name);
            loadNow(name);
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return s_objects.ToArray(); }
        }

        // Raised when an AudioSource starts a clip (Play, PlayOneShot), so the start can tell what is heard.
        public static event Action<AudioSource, AudioClip> SoundPlayed;

        internal static void soundPlayed(AudioSource source, AudioClip clip)
        {
            if (clip != null && SoundPlayed != null)
                SoundPlayed(source, clip);
        }

        // Raised by Application.OpenURL: a device would open the address, the start tells it.
        public static event Action<string> URLOpened;

        internal static void urlOpened(string url)
        {
            if (URLOpened != null)
                URLOpened(url);
        }

        // the fingers' screen points (one, or two for a pinch); the first is also the mouse
        public static void SetPointer(Vector3[] fingers, bool down)
        {
            Input.enqueue(fingers, down);
        }

        // One frame: time and input, Start, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, destroys, level loads.
        public static void Frame()
        {
            if (s_paused)
                return;
            // No FixedUpdate or OnGUI message is ever sent by this loop, unlike Unity's, which
            // sends both every frame.
            Time.advance();
            Input.advance();
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (!b.m_destroyed && b.m_onEnabled && !b.m_started)
                {
                    b.m_started = true;
                    Messages.send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.m_onEnabled && b.m_started)
                    Messages.send(b, "Update");
            Invocation.runDue();
            Coroutine.resumeAll(false);
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.m_onEnabled && b.m_started)
                    Messages.send(b, "LateUpdate");
            Coroutine.resumeAll(true);
            // Destroys run here, after end-of-frame coroutines; Unity carries out pending destroys
            // after the Update loop and before rendering, so before WaitForEndOfFrame code runs.
            runDestroys();
            runLoads();
        }

        public static void Pause(bool paused)
        {
            s_paused = paused;
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.gameObject.activeInHierarchy)
                    Messages.send(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent here and every object stays alive; on quitting, Unity
            // then destroys the objects, which sends OnDisable and OnDestroy.
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed)
                    Messages.send(b, "OnApplicationQuit");
        }

        // Destroys every object, DontDestroyOnLoad ones too, and forgets scenes, resources, timers, PlayerPrefs and input.
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null)
                    destroyNow(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_destroys.Clear();
            s_loads.Clear();
            s_pendingSync.Clear();
            s_scenes.Clear();
            s_resources.Clear();
            s_resourceCache.Clear();
            s_buildDepth = 0;
            s_assetDepth = 0;
            s_loadedLevelName = "";
            Coroutine.s_running.Clear();
            Invocation.s_pending.Clear();
            AssetBundle.s_loaded.Clear();
            PlayerPrefs.reset();
            Input.reset();
            Time.reset();
            AudioListener.volume = 1f;
            SoundPlayed = null;
            URLOpened = null;
            RenderTexture.active = null;
        }

        internal static void registerGameObject(GameObject go)
        {
            if (s_assetDepth > 0)
                go.m_isAsset = true;
            else
                s_objects.Add(go);
        }

        // Brings a script's messages in line with its state: Awake on first activation, OnEnable / OnDisable as it turns on and off.
        internal static void sync(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (b.m_destroyed || go.m_isAsset)
                return;
            if (s_buildDepth > 0)
            {
                if (!go.m_pendingSync)
                {
                    go.m_pendingSync = true;
                    s_pendingSync.Add(go);
                }
                return;
            }
            if (!go.activeInHierarchy)
            {
                if (b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    Messages.send(b, "OnDisable");
                }
                Coroutine.stop(b, null);
                return;
            }
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                s_behaviours.Add(b);
                Messages.send(b, "Awake");
            }
            bool on = b.m_enabled && !b.m_destroyed && go.activeInHierarchy;
            if (on && !b.m_onEnabled)
            {
                b.m_onEnabled = true;
                Messages.send(b, "OnEnable");
            }
            else if (!on && b.m_onEnabled)
            {
                b.m_onEnabled = false;
                Messages.send(b, "OnDisable");
            }
        }

        internal static void syncTree(GameObject go)
        {
            if (go.m_isAsset)
                return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour)
                    sync((MonoBehaviour)c);
            foreach (Transform child in go.transform.m_children.ToArray())
                syncTree(child.gameObject);
        }

        // Runs build with Awake and OnEnable held back until it has set up every object, as a scene load or Instantiate does.
        internal static void build(Action build)
        {
            s_buildDepth++;
            try
            {
                build();
            }
            finally
            {
                s_buildDepth--;
            }
            while (s_buildDepth == 0 && s_pendingSync.Count > 0)
            {
                GameObject[] pending = s_pendingSync.ToArray();
                s_pendingSync.Clear();
                foreach (GameObject go in pending)
                    go.m_pendingSync = false;
                foreach (GameObject go in pending)
                    if (!go.m_destroyed)
                        foreach (Component c in go.m_components.ToArray())
                            if (c is MonoBehaviour)
                                sync((MonoBehaviour)c);
            }
        }

        internal static Object loadResource(string path)
        {
            Object o;
            if (s_resourceCache.TryGetValue(path, out o) && o != null)
                return o;
            o = buildAsset(path);
            if (o != null)
                s_resourceCache[path] = o;
            return o;
        }

        // Builds a registered resource as an asset: objects made by it are outside the scene and get no messages.
        internal static Object buildAsset(string path)
        {
            Func<Object> f;
            if (!s_resources.TryGetValue(path, out f))
                return null;
            return buildAsset(f);
        }

        internal static Object buildAsset(Func<Object> f)
        {
            s_assetDepth++;
            try
            {
                return f();
            }
            finally
            {
                s_assetDepth--;
            }
        }

        internal static void scheduleDestroy(Object obj, float time)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        static void runDestroys()
        {
            while (true)
            {
                int i = s_destroys.FindIndex(d => d.Value <= Time.time);
                if (i < 0)
                    return;
                Object obj = s_destroys[i].Key;
                s_destroys.RemoveAt(i);
                destroyNow(obj);
            }
        }

        internal static void destroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed)
                return;
            if (obj is GameObject)
                destroyGameObject((GameObject)obj);
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component)
                destroyComponent((Component)obj);
            else
                obj.m_destroyed = true;
        }

        static void destroyGameObject(GameObject root)
        {
            if (root.m_dying)
                return;
            List<GameObject> all = new List<GameObject>();
            collect(root, all);
            foreach (GameObject go in all)
                go.m_dying = true;
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.m_onEnabled)
                    {
                        b.m_onEnabled = false;
                        Messages.send(b, "OnDisable");
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.m_awoken && !b.m_destroyed)
                        Messages.send(b, "OnDestroy");
                }
            }
            Transform parent = root.transform.m_parent;
            if (parent != null)
                parent.m_children.Remove(root.transform);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                    if (c is MonoBehaviour)
                        s_behaviours.Remove((MonoBehaviour)c);
                }
                go.m_destroyed = true;
                s_objects.Remove(go);
            }
        }

        static void collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.m_children)
                collect(child.gameObject, all);
        }

        static void destroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    Messages.send(b, "OnDisable");
                }
                if (b.m_awoken)
                    Messages.send(b, "OnDestroy");
                s_behaviours.Remove(b);
            }
            c.m_destroyed = true;
            c.gameObject.m_components.Remove(c);
        }

        internal static AsyncOperation requestLoad(string name, bool async)
        {
            AsyncOperation op = new AsyncOperation();
            if (!s_scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                op.m_isDone = true;
                return op;
            }
            op.m_sceneName = name;
            op.m_progress = async ? 0f : 0.9f;
            s_loads.Add(op);
            return op;
        }

        // A requested level is read in over one frame (progress 0.9), then activated once allowSceneActivation is true.
        static void runLoads()
        {
            foreach (AsyncOperation op in s_loads.ToArray())
            {
                if (op.m_progress < 0.9f)
                {
                    op.m_progress = 0.9f;
                    break;
                }
                if (!op.allowSceneActivation)
                    break;
                s_loads.Remove(op);
                loadNow(op.m_sceneName);
                op.m_progress = 1f;
                op.m_isDone = true;
            }
        }

        static void loadNow(string name)
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null && !go.m_dontDestroyOnLoad)
                    destroyNow(go);
            s_loadedLevelName = name;
            Action scene = s_scenes[name];
            build(() =>
            {
                try
                {
                    scene();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            });
        }
    }
}
