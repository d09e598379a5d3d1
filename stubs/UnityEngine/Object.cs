// Stands in for Unity's UnityEngine.Object: name, Instantiate, Destroy, DontDestroyOnLoad, the destroyed-equals-null rule.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name = "";

        public string name
        {
            get { return getName(); }
            set { setName(value); }
        }

        internal virtual string getName() { return m_name; }

        internal virtual void setName(string value) { m_name = value; }

        // A copy of this asset for Instantiate of an object that is neither a GameObject nor a component.
        internal virtual Object cloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.instantiate(original, null, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.instantiate(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.instantiate(original, null, Quaternion.identity);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            PlayerLoop.scheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
                return;
            PlayerLoop.destroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A child object, or a component on one, marks its whole root here without a word;
            // Unity logs a warning when the target is not a root object.
            GameObject go = target as GameObject;
            if (target is Component)
                go = ((Component)target).gameObject;
            if (go != null)
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    return go;
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }

        static bool isNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if (ReferenceEquals(x, y))
                return true;
            bool xNull = isNull(x), yNull = isNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return false;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !isNull(exists);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && ReferenceEquals(o, null))
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
