// Stands in for Unity's MonoBehaviour: the base of every game script, with coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutine.start(this, (IEnumerator)Messages.invoke(this, m, value), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.stop(this, methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Invocation.add(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A repeat rate of zero or less makes this a one-shot call here, since the stub only
            // repeats when the rate is above zero; Unity throws for a repeat rate at or below its
            // small minimum.
            Invocation.add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Invocation.cancel(this, methodName);
        }
    }
}
