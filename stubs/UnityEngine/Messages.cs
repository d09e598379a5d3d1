// Stands in for Unity's message dispatch: finds a script method by name, whatever its access, and calls it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo find(Type type, string name)
        {
            MethodInfo found;
            if (s_cache.TryGetValue((type, name), out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        if (m.GetParameters().Length == 0)
                            break;
                    }
                }
            }
            s_cache[(type, name)] = found;
            return found;
        }

        // Calls m on target, passing value when m takes one parameter; an exception is logged as Unity does.
        internal static object invoke(object target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // Sends a lifecycle message such as Awake or Update if the script declares it.
        internal static void send(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = find(b.GetType(), name);
            if (m != null)
                invoke(b, m, value);
        }
    }
}
