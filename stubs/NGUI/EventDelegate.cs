// Stand-in for NGUI's EventDelegate: a callback kept in a list and run by Execute.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>
    /// Serialized entries take only parameterless methods in this stub, found by reflection on each
    /// Execute; NGUI's EventDelegate can also pass parameters to the method.
    /// </summary>
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCachedCallback;

    public bool oneShot = false;

    public EventDelegate(Callback call)
    {
        mCachedCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target { get { return mTarget; } }

    public string methodName { get { return mMethodName; } }

    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (method == null)
        {
            return false;
        }
        method.Invoke(method.IsStatic ? null : mTarget, null);
        return true;
    }

    bool matches(Callback call)
    {
        return mCachedCallback != null && mCachedCallback.Equals(call);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // An exception from one delegate escapes here and skips the rest of the list; NGUI's
        // Execute catches and logs it and goes on.
        foreach (EventDelegate del in new List<EventDelegate>(list))
        {
            if (del == null)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate del in list)
        {
            if (del != null && del.matches(callback))
            {
                return del;
            }
        }
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        // Contains compares references in this stub, because Equals is not overridden; NGUI's
        // EventDelegate compares target and method, so an equal entry made elsewhere is not
        // treated as a duplicate here.
        if (!list.Contains(ev))
        {
            list.Add(ev);
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del != null && del.matches(callback)) > 0;
    }
}
