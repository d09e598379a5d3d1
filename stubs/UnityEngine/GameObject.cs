// Stands in for Unity's GameObject: components, active state, tag, layer, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal bool m_dontDestroyOnLoad;
        internal bool m_dying;
        internal bool m_pendingSync;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            PlayerLoop.registerGameObject(this);
            foreach (Type t in components)
                AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.m_activeSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            PlayerLoop.syncTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first type of each RequireComponent is read here, while Unity adds every
            // type the attribute names.
            foreach (Attribute a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type required = ((RequireComponent)a).m_Type0;
                if (required != null && GetComponent(required) == null)
                    AddComponent(required);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
                PlayerLoop.sync(b);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
                return null;
            Component c = GetComponent(type);
            if (c != null)
                return c;
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            collectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void collectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in m_components)
                if (c is T)
                    list.Add((T)(object)c);
            foreach (Transform child in m_transform.m_children)
                child.gameObject.collectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            for (Transform t = m_transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.m_components)
                        if (c is T)
                            list.Add((T)(object)c);
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    // Disabled scripts are skipped here, while Unity's SendMessage still reaches
                    // disabled MonoBehaviours and leaves out only inactive objects.
                    if (b == null || b.m_destroyed || !b.enabled)
                        continue;
                    MethodInfo m = Messages.find(b.GetType(), methodName);
                    if (m == null)
                        continue;
                    received = true;
                    Messages.invoke(b, m, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string first = path, rest = null;
            int slash = path.IndexOf('/');
            if (slash >= 0)
            {
                first = path.Substring(0, slash);
                rest = path.Substring(slash + 1);
            }
            foreach (GameObject go in PlayerLoop.Objects)
            {
                if (go.name != first || !go.activeInHierarchy)
                    continue;
                if (name.StartsWith("/") && go.transform.parent != null)
                    continue;
                if (rest == null)
                    return go;
                Transform t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that nothing carries gives null here whether or not it is defined, while Unity
        /// throws a UnityException for a tag missing from its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoop.Objects)
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }
    }
}
