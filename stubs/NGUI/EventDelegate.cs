// Stand-in for NGUI's EventDelegate (the NGUI library is not rebuilt): a callback delegate, or a target
// MonoBehaviour and a method name called by reflection, kept in the lists that widgets and tweens raise.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // Kept as fields so that Instantiate copies them (a delegate is not copied, as in Unity).
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        // A named method of a MonoBehaviour is also kept by name, so that a copy made by Instantiate still calls it.
        if (call != null && call.Target is MonoBehaviour mb && !call.Method.Name.Contains("<"))
        {
            mTarget = mb;
            mMethodName = call.Method.Name;
        }
    }

    string MethodName { get { return mCallback != null ? mCallback.Method.Name : mMethodName; } }

    bool Matches(Callback call)
    {
        if (call == null) return false;
        if (mCallback != null) return mCallback.Equals(call);
        return !ReferenceEquals(mTarget, null) && ReferenceEquals(call.Target, mTarget) && call.Method.Name == mMethodName;
    }

    /// <summary>Calls the callback, or the target's method by name; false when there is nothing to call.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        if (!Messages.Call(mTarget, mMethodName))
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
            return false;
        }
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback call) return Matches(call);
        var other = obj as EventDelegate;
        if (other == null) return false;
        if (other.mCallback != null) return Matches(other.mCallback);
        if (mCallback != null) return other.Matches(mCallback);
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    public override int GetHashCode()
    {
        string name = MethodName;
        return name != null ? name.GetHashCode() : 0;
    }

    public override string ToString()
    {
        return (mTarget != null ? mTarget.GetType().Name + "/" : "") + MethodName;
    }

    /// <summary>Executes every delegate of the list (a copy of it, so callbacks may change the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    /// <summary>Adds the callback unless the list already holds it; gives back the list's entry.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.Matches(callback)) return del;
        var added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        return list.RemoveAll(del => del != null && del.Matches(callback)) > 0;
    }
}
