// Stands in for Unity's coroutines: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame and the scheduler behind StartCoroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_running = new List<Coroutine>();

        readonly MonoBehaviour m_owner;
        readonly string m_methodName;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_waitUntil;
        int m_yieldFrame;
        internal bool m_done;

        Coroutine(MonoBehaviour owner, string methodName)
        {
            m_owner = owner;
            m_methodName = methodName;
        }

        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, methodName);
            c.m_stack.Push(routine);
            s_running.Add(c);
            c.step();
            return c;
        }

        internal static void stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_running)
                if (ReferenceEquals(c.m_owner, owner) && (methodName == null || c.m_methodName == methodName))
                    c.m_done = true;
        }

        // Runs the coroutine up to its next yield; a yielded IEnumerator runs as a nested coroutine.
        void step()
        {
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_done = true;
                    return;
                }
                if (m_done)
                    return;
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                        m_done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_stack.Push((IEnumerator)y);
                    continue;
                }
                m_wait = y;
                m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds)
                    m_waitUntil = Time.time + ((WaitForSeconds)y).m_seconds;
                return;
            }
        }

        bool ready(bool endOfFrame)
        {
            if (m_wait is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || m_yieldFrame >= Time.frameCount)
                return false;
            if (m_wait is WaitForSeconds)
                return Time.time >= m_waitUntil;
            if (m_wait is WWW)
                return ((WWW)m_wait).isDone;
            if (m_wait is AsyncOperation)
                return ((AsyncOperation)m_wait).isDone;
            if (m_wait is Coroutine)
                return ((Coroutine)m_wait).m_done;
            return true;
        }

        // Resumes every coroutine whose wait is over: after Update, or at the end of the frame for WaitForEndOfFrame.
        internal static void resumeAll(bool endOfFrame)
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (c.m_done)
                    continue;
                if (c.m_owner.m_destroyed)
                    c.m_done = true;
                else if (c.ready(endOfFrame))
                    c.step();
            }
            s_running.RemoveAll(c => c.m_done);
        }
    }
}
