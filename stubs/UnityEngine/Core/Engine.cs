// The stand-in's frame loop and object registry (internal): lifecycle messages found by name, coroutines, Invoke,
// message delivery, destruction. Hosts drive it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
            internal float rate;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<MonoBehaviour> s_DeferredScripts = new List<MonoBehaviour>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static int s_Suspend;
        internal static bool s_InFrame;
        internal static Action s_PendingLoad;

        // Lifecycle messages of scripts created while suspended (scene build, Instantiate) wait until the whole batch exists.
        internal static void Suspend() { s_Suspend++; }
        internal static void Resume()
        {
            if (--s_Suspend > 0)
                return;
            while (s_DeferredScripts.Count > 0)
            {
                MonoBehaviour[] batch = s_DeferredScripts.ToArray();
                s_DeferredScripts.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_Deferred = false;
                    Enliven(mb);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0))
                        found = m;
            return s_Methods[key] = found;
        }

        internal static void Report(Exception e)
        {
            EngineHost.Exceptions.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static object Call(object target, MethodInfo m, object arg, bool withArg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { withArg || arg != null ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static object CallMagic(object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0)
                return null;
            object r = Call(target, m, null, false);
            // Any parameterless message that returns an IEnumerator becomes a coroutine here,
            // Update included, whereas Unity runs only some messages, such as Start, as coroutines
            // and reports an error for an Update that is one.
            if (r is IEnumerator e && target is MonoBehaviour mb)
                StartCoroutine(mb, e, null);
            return r;
        }

        internal static bool Deliver(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour && !c.m_Destroyed ? FindMethod(c.GetType(), name) : null;
                if (m == null)
                    continue;
                received = true;
                object r = Call(c, m, arg, arg != null);
                if (r is IEnumerator e)
                    StartCoroutine((MonoBehaviour)c, e, null);
            }
            return received;
        }

        static bool Alive(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy; }

        // Awake (once) and OnEnable for a script whose GameObject is active in the hierarchy.
        internal static void Enliven(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                return;
            if (s_Suspend > 0)
            {
                if (!mb.m_Deferred)
                {
                    mb.m_Deferred = true;
                    s_DeferredScripts.Add(mb);
                }
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Scripts.Add(mb);
                CallMagic(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Live && Alive(mb))
            {
                mb.m_Live = true;
                CallMagic(mb, "OnEnable");
            }
        }

        internal static void Deaden(MonoBehaviour mb)
        {
            if (!mb.m_Live)
                return;
            mb.m_Live = false;
            CallMagic(mb, "OnDisable");
        }

        // Called after anything that may change go's activeInHierarchy (SetActive, SetParent).
        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (now != before)
                Propagate(go.m_Transform, now, true);
        }

        static void Propagate(Transform t, bool active, bool top)
        {
            GameObject go = t.m_GameObject;
            if ((!top && !go.m_ActiveSelf) || go.m_Destroyed)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                c.OnEngineActiveChanged(active);
                if (c is MonoBehaviour mb)
                {
                    if (active)
                        Enliven(mb);
                    else
                    {
                        Deaden(mb);
                        StopCoroutines(co => co.owner == mb);
                    }
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
                Propagate(child, active, false);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Propagate(go.m_Transform, false, true);
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                DestroyTree(go.m_Transform);
            }
            else if (obj is Component c)
            {
                // A request to destroy a Transform is silently ignored here, whereas Unity logs an
                // error telling the caller to destroy the GameObject instead.
                if (c is Transform)
                    return;
                RemoveComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
                obj.m_Destroyed = true;
        }

        static void DestroyTree(Transform t)
        {
            GameObject go = t.m_GameObject;
            foreach (Transform child in t.m_Children.ToArray())
                DestroyTree(child);
            foreach (Component c in go.m_Components.ToArray())
                RemoveComponent(c);
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void RemoveComponent(Component c)
        {
            if (c.m_Destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                Deaden(mb);
                StopCoroutines(co => co.owner == mb);
                s_Invokes.RemoveAll(i => i.owner == mb);
                if (mb.m_Awoken)
                    CallMagic(mb, "OnDestroy");
                s_Scripts.Remove(mb);
            }
            c.OnEngineRemoved();
            c.m_Destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!Alive(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
                if (match(co))
                    co.done = true;
            s_Coroutines.RemoveAll(match);
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    s_Coroutines.Remove(co);
                    return;
                }
                if (co.done)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        s_Coroutines.Remove(co);
                        foreach (Coroutine waiting in s_Coroutines.ToArray())
                            if (waiting.wait == co && !waiting.done)
                                Advance(waiting);
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds ws)
                    co.waitUntil = Time.time + ws.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (endOfFrame || w is WaitForEndOfFrame)
                return endOfFrame && w is WaitForEndOfFrame;
            if (co.waitFrame >= Time.frameCount)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= co.waitUntil - 1e-5f;
            if (w is Coroutine other)
                return other.done;
            if (w is AsyncOperation op)
                return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.done && Ready(co, endOfFrame))
                    Advance(co);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                while (s_Invokes.Contains(inv) && inv.due <= Time.time + 1e-5f)
                {
                    if (inv.rate < 0)
                        s_Invokes.Remove(inv);
                    else
                        inv.due += Math.Max(inv.rate, Time.deltaTime);
                    MethodInfo m = FindMethod(inv.owner.GetType(), inv.method);
                    if (m == null)
                        Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                    else
                        Call(inv.owner, m, null, false);
                }
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Scripts.ToArray())
                    if (!mb.m_Started && mb.m_Live && Alive(mb))
                    {
                        mb.m_Started = true;
                        any = true;
                        CallMagic(mb, "Start");
                    }
            }
        }

        static void RunMessage(string name)
        {
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (mb.m_Started && mb.m_Live && Alive(mb))
                    CallMagic(mb, name);
        }

        internal static void Step()
        {
            s_InFrame = true;
            try
            {
                Time.Advance();
                Input.BeginFrame();
                RunStarts();
                // FixedUpdate runs exactly once per frame whenever timeScale is positive, whereas
                // Unity runs as many fixed steps as fixedDeltaTime fits into the elapsed time,
                // which may be none or several in one frame.
                if (Time.timeScale > 0)
                    RunMessage("FixedUpdate");
                RunMessage("Update");
                RunCoroutines(false);
                RunInvokes();
                RunMessage("LateUpdate");
                RunCoroutines(true);
                foreach (var d in s_PendingDestroy.ToArray())
                    if (d.Value <= Time.time + 1e-5f)
                    {
                        s_PendingDestroy.Remove(d);
                        DestroyNow(d.Key);
                    }
            }
            finally
            {
                s_InFrame = false;
            }
            Action load = s_PendingLoad;
            s_PendingLoad = null;
            load?.Invoke();
        }

        internal static void Clear()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.m_Transform.m_Parent == null)
                    DestroyNow(go);
            s_Objects.Clear();
            s_Scripts.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_DeferredScripts.Clear();
            s_Suspend = 0;
            s_PendingLoad = null;
        }
    }
}
