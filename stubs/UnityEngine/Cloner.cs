// Stands in for Unity's Instantiate: copies a GameObject hierarchy with its components' serialized fields, remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
                return original.cloneAsset();
            GameObject source = go != null ? go : comp.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = null;
            PlayerLoop.build(() =>
            {
                clone = cloneTree(source, null, map);
                clone.name = source.name + "(Clone)";
                if (position.HasValue)
                {
                    clone.transform.localPosition = position.Value;
                    clone.transform.localRotation = rotation;
                }
                foreach (KeyValuePair<object, object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        copyFields((Component)pair.Key, (Component)pair.Value, map);
                PlayerLoop.syncTree(clone);
            });
            return go != null ? clone : (Object)map[comp];
        }

        static GameObject cloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name);
            g.m_activeSelf = source.m_activeSelf;
            g.tag = source.tag;
            g.layer = source.layer;
            map[source] = g;
            map[source.transform] = g.transform;
            Transform t = g.transform;
            t.m_parent = parent;
            if (parent != null)
                parent.m_children.Add(t);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = g;
                g.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.m_children)
                cloneTree(child.gameObject, t, map);
            return g;
        }

        // Engine components keep all their state; scripts keep what Unity serializes: public or [SerializeField] fields of serializable types.
        static void copyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour)
                ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (engine && !f.IsDefined(typeof(NonSerializedAttribute), false))
                        f.SetValue(to, copyEngineValue(f.GetValue(from), map));
                    else if (isSerialized(f))
                        f.SetValue(to, copyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static object copyEngineValue(object v, Dictionary<object, object> map)
        {
            if (v is Object)
                return remap((Object)v, map);
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++)
                    if (a.GetValue(i) is Object)
                        a.SetValue(remap((Object)a.GetValue(i), map), i);
                return a;
            }
            if (v is IDictionary || v is IList)
                return Activator.CreateInstance(v.GetType(), v);
            return v;
        }

        static object remap(Object o, Dictionary<object, object> map)
        {
            object n;
            return map.TryGetValue(o, out n) ? n : o;
        }

        static bool isSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (!f.IsPublic && !hasSerializeField(f))
                return false;
            return isSerializableType(f.FieldType);
        }

        static bool hasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(true))
                if (a.GetType().Name == "SerializeField")
                    return true;
            return false;
        }

        static bool isSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && isSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return isSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType)
                return false;
            if (t.Assembly == typeof(Object).Assembly)
                return t.IsValueType;
            if (t.Namespace != null && t.Namespace.StartsWith("System"))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        // A deep copy as Unity's serializer makes it: lists, arrays and [Serializable] classes are copied, engine objects only remapped.
        static object copyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null)
                return null;
            if (v is Object)
                return remap((Object)v, map);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == typeof(Object).Assembly))
                return v;
            // Nesting deeper than this gives null in this stub, while Unity's serializer goes down
            // to a depth of ten before it stops with a warning.
            if (depth > 7)
                return null;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(copyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    n.Add(copyValue(item, map, depth + 1));
                return n;
            }
            if (!isSerializableType(t))
                return null;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                copy = Activator.CreateInstance(t, true);
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields))
                    if (isSerialized(f))
                        f.SetValue(copy, copyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }
}
