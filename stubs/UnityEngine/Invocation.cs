// Stands in for Unity's Invoke and InvokeRepeating timers.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Invocation
    {
        internal static readonly List<Invocation> s_pending = new List<Invocation>();

        MonoBehaviour m_owner;
        string m_methodName;
        float m_time;
        float m_repeatRate;
        bool m_cancelled;

        internal static void add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            s_pending.Add(new Invocation { m_owner = owner, m_methodName = methodName, m_time = Time.time + time, m_repeatRate = repeatRate });
        }

        internal static void cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Invocation i in s_pending)
                if (ReferenceEquals(i.m_owner, owner) && (methodName == null || i.m_methodName == methodName))
                    i.m_cancelled = true;
        }

        internal static void runDue()
        {
            foreach (Invocation i in s_pending.ToArray())
            {
                if (i.m_cancelled || i.m_owner.m_destroyed)
                {
                    i.m_cancelled = true;
                    continue;
                }
                if (Time.time < i.m_time)
                    continue;
                // A negative repeat rate makes this a one-time call here, while Unity's
                // InvokeRepeating throws for a negative rate.
                if (i.m_repeatRate > 0f)
                    i.m_time += i.m_repeatRate;
                else
                    i.m_cancelled = true;
                MethodInfo m = Messages.find(i.m_owner.GetType(), i.m_methodName);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + i.m_owner.GetType().Name + "." + i.m_methodName + " couldn't be called.");
                else
                    Messages.invoke(i.m_owner, m, null);
            }
            s_pending.RemoveAll(i => i.m_cancelled);
        }
    }
}
