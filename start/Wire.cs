using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// Builds a scene's objects the way the editor would have them: a component's public fields
    /// that reference scene objects are filled with children named after the field.
    /// </summary>
    public class Wire
    {
        private readonly List<Component> built = new List<Component>();
        private readonly GameObject prefabs;

        public Wire()
        {
            prefabs = new GameObject("prefabs");
            prefabs.SetActive(false);
        }

        /// <summary>A child with component T, its fields filled.</summary>
        public T Add<T>(GameObject parent, string name) where T : Component
        {
            return (T)Add(typeof(T), parent, name);
        }

        public Component Add(Type type, GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            return Attach(type, go);
        }

        /// <summary>Adds component T to go and fills its fields.</summary>
        public T Attach<T>(GameObject go) where T : Component
        {
            return (T)Attach(typeof(T), go);
        }

        public Component Attach(Type type, GameObject go)
        {
            Component c = go.GetComponent(type);
            if (c == null)
            {
                c = go.AddComponent(type);
                built.Add(c);
                Fill(c);
            }
            return c;
        }

        /// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
        public T Prefab<T>(string name) where T : Component
        {
            return Add<T>(prefabs, name);
        }

        public GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = prefabs.transform;
            return go;
        }

        /// <summary>What a tap on the button does, as the scene sets it.</summary>
        public static void OnClick(UIButton button, MonoBehaviour target, string method)
        {
            button.onClick.Add(new EventDelegate(target, method));
        }

        public T Find<T>() where T : Component
        {
            foreach (Component c in built)
                if (c is T && c != null)
                    return (T)c;
            return null;
        }

        /// <summary>Counts c among the scene's objects that fields link to and Find finds; its fields stay as they are.</summary>
        public T Keep<T>(T c) where T : Component
        {
            built.Add(c);
            return c;
        }

        private static bool isProjectType(Type t)
        {
            return t.Assembly.GetName().Name == "Game";
        }

        public void Fill(Component c)
        {
            if (!isProjectType(c.GetType()))
                return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null && !(f.GetValue(c) is Array a && a.Length == 0))
                    continue;
                object value = make(f.FieldType, c.gameObject, f.Name);
                if (value != null)
                    f.SetValue(c, value);
            }
        }

        private object make(Type t, GameObject owner, string name)
        {
            if (t == typeof(GameObject) && !name.ToLower().Contains("prefab"))
            {
                GameObject go = new GameObject(name);
                go.transform.parent = owner.transform;
                return go;
            }
            if (t == typeof(Transform))
                return ((GameObject)make(typeof(GameObject), owner, name)).transform;
            if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && name.ToLower().Contains("prefab"))
                return Add(t, prefabs, name);
            if (t == typeof(GameObject) && name.ToLower().Contains("prefab"))
                return Prefab(name);
            if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
            {
                if (isProjectType(t))
                {
                    foreach (Component c in built)
                        if (c != null && c.GetType() == t)
                            return c;
                }
                return Add(t, owner, name);
            }
            if (t == typeof(Texture2D))
                return new Texture2D(4, 4);
            if (t == typeof(AudioClip))
                return AudioClip.Create(name, 1, 1, 44100, false);
            return null;
        }
    }
}
