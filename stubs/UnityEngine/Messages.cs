// Stand-in for the Unity engine's message dispatch, coroutine scheduler and Invoke timers (the Unity engine
// is not rebuilt). Messages are found by name on the component's class and its bases, whatever their
// access; an exception inside one is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message with no argument; true if the component has it.</summary>
        public static bool Call(Object target, string name) { return Send(target, name, null); }

        /// <summary>Calls a message with an optional argument; true if the component has it.</summary>
        public static bool Send(Object target, string name, object value)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return false;
            Run(target, method, value);
            return true;
        }

        /// <summary>Calls a method by name and gives back what it returned (null when it is missing or threw).</summary>
        public static object Invoke(Object target, string name, object value)
        {
            MethodInfo method = Find(target.GetType(), name);
            return method == null ? null : Run(target, method, value);
        }

        static object Run(Object target, MethodInfo method, object value)
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { value ?? DefaultOf(parameters[0].ParameterType) };
            try
            {
                object result = method.Invoke(target, args);
                if (method.ReturnType == typeof(IEnumerator) && result is IEnumerator routine && method.Name != "Start"
                    && target is MonoBehaviour mb && IsEngineMessage(method.Name))
                {
                    Coroutines.Start(mb, routine, method.Name);
                    return null;
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static bool IsEngineMessage(string name)
        {
            return name == "OnEnable" || name == "Awake" || name.StartsWith("OnApplication") || name.StartsWith("OnTrigger") || name.StartsWith("OnCollision");
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            running.Add(co);
            Step(co);
            return co;
        }

        public static void Stop(MonoBehaviour owner, object key)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.owner == (object)owner && (co == key || co.root == key || (key is string s && co.methodName == s)))
                    Finish(co);
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
        }

        public static void Clear() { running.Clear(); }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        public static void ResumeFrame()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || co.waitsForEndOfFrame) continue;
                if (co.owner.destroyed) { Finish(co); continue; }
                bool ready;
                switch (co.waitingOn)
                {
                    case null: ready = co.yieldFrame < Time.frameCount; break;
                    case WaitForSeconds w: ready = Time.time >= co.resumeAt; break;
                    case WaitForSecondsRealtime r: ready = Time.realtimeSinceStartup >= co.resumeAt; break;
                    case Coroutine other: ready = other.done; break;
                    case AsyncOperation op: ready = op.isDone; break;
                    default: ready = co.yieldFrame < Time.frameCount; break;
                }
                if (ready) Step(co);
            }
        }

        public static void ResumeEndOfFrame()
        {
            foreach (Coroutine co in running.ToArray())
                if (!co.done && co.waitsForEndOfFrame)
                {
                    if (co.owner.destroyed) { Finish(co); continue; }
                    Step(co);
                }
        }

        static void Step(Coroutine co)
        {
            co.waitsForEndOfFrame = false;
            co.waitingOn = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.yieldFrame = Time.frameCount;
                co.waitingOn = yielded;
                if (yielded is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (yielded is WaitForSecondsRealtime r) co.resumeAt = Time.realtimeSinceStartup + r.waitTime;
                else if (yielded is WaitForEndOfFrame) co.waitsForEndOfFrame = true;
                return;
            }
        }
    }

    internal static class Invokes
    {
        class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        static readonly List<Entry> entries = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            entries.Add(new Entry { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return entries.Any(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        public static void Clear() { entries.Clear(); }

        public static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.owner.destroyed) { entries.Remove(e); continue; }
                if (Time.time < e.at || !entries.Contains(e)) continue;
                if (e.repeat > 0f) e.at += e.repeat;
                else entries.Remove(e);
                if (!Messages.Call(e.owner, e.method))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }
    }
}
