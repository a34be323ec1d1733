// The engine stand-in's player loop (Unity's own is native): frames, the script lifecycle, trigger contacts, coroutines, invokes, destruction, level loads.
// A host (stubs/Player) or a test calls Engine.Step() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots_ = new List<GameObject>();
        internal static readonly List<Object> destroyQueue_ = new List<Object>();
        internal static readonly List<KeyValuePair<float, Action>> delayed_ = new List<KeyValuePair<float, Action>>();
        static readonly List<MonoBehaviour> live_ = new List<MonoBehaviour>();
        static readonly List<Routine> routines_ = new List<Routine>();
        static readonly List<Invocation> invokes_ = new List<Invocation>();
        static readonly Dictionary<string, MethodInfo> methods_ = new Dictionary<string, MethodInfo>();

        // Seconds of game time that one frame stands for.
        public static float frameStep = 1f / 30f;
        // Exceptions thrown by scripts: logged as Unity logs them, and kept here for a test to read.
        public static readonly List<Exception> errors = new List<Exception>();
        // Called after a level load with the level's index, for the host to build what that scene held.
        public static Action<int> levelLoader;
        public static bool quitRequested;

        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle = new Coroutine();
            public object waitOn;
            public float until;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        public static IEnumerable<GameObject> rootObjects { get { return roots_.ToArray(); } }

        public static void Step()
        {
            Time.Advance(frameStep);
            foreach (MonoBehaviour mb in Running()) if (!mb.started_) { mb.started_ = true; CallMethod(mb, "Start", null); }
            foreach (MonoBehaviour mb in Running()) if (mb.started_) CallMethod(mb, "Update", null);
            Physics.Step();
            foreach (Invocation inv in invokes_.ToArray())
            {
                if (Time.time < inv.at || !invokes_.Contains(inv)) continue;
                if (inv.rate >= 0) inv.at += Math.Max(inv.rate, 1e-4f); else invokes_.Remove(inv);
                if (inv.owner.gameObject_.activeInHierarchy) CallMethod(inv.owner, inv.method, null);
            }
            foreach (Routine r in routines_.ToArray()) if (!(r.waitOn is WaitForEndOfFrame) && Ready(r)) Resume(r);
            foreach (MonoBehaviour mb in Running()) if (mb.started_) CallMethod(mb, "LateUpdate", null);
            foreach (var d in delayed_.ToArray()) if (Time.time >= d.Key) { delayed_.Remove(d); d.Value(); }
            foreach (Routine r in routines_.ToArray()) if (r.waitOn is WaitForEndOfFrame) { r.waitOn = null; Resume(r); }
            FlushDestroyed();
        }

        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

        internal static void FlushDestroyed()
        {
            while (destroyQueue_.Count > 0)
            {
                Object[] batch = destroyQueue_.ToArray();
                destroyQueue_.Clear();
                foreach (Object o in batch) o.DestroyNow();
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return live_.ToArray().Where(mb => !mb.destroyed_ && mb.enabled && mb.gameObject_.activeInHierarchy);
        }

        // Application pause and resume, as the device sends them: the focus lost before the pause, found again after the
        // resume (OnApplicationFocus).
        public static void SetPaused(bool paused)
        {
            if (paused) foreach (MonoBehaviour mb in live_.ToArray()) if (!mb.destroyed_) CallMethod(mb, "OnApplicationFocus", false);
            foreach (MonoBehaviour mb in live_.ToArray()) if (!mb.destroyed_) CallMethod(mb, "OnApplicationPause", paused);
            if (!paused) foreach (MonoBehaviour mb in live_.ToArray()) if (!mb.destroyed_) CallMethod(mb, "OnApplicationFocus", true);
        }

        // The end of a run: OnApplicationQuit, then every object is destroyed.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in live_.ToArray()) if (!mb.destroyed_) CallMethod(mb, "OnApplicationQuit", null);
            foreach (GameObject g in roots_.ToArray()) g.DestroyNow();
        }

        // Everything goes: a test's clean start.
        public static void Reset()
        {
            foreach (GameObject g in roots_.ToArray()) g.DestroyNow();
            live_.Clear(); routines_.Clear(); invokes_.Clear(); delayed_.Clear(); destroyQueue_.Clear(); errors.Clear();
            quitRequested = false;
            Application.loadedLevel = 0;
            Time.Reset();
        }

        internal static void LoadLevel(int level)
        {
            foreach (GameObject g in roots_.ToArray()) if (!g.keep_) g.DestroyNow();
            Application.loadedLevel = level;
            levelLoader?.Invoke(level);
            foreach (MonoBehaviour mb in live_.ToArray()) if (!mb.destroyed_) CallMethod(mb, "OnLevelWasLoaded", level);
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken_)
            {
                mb.awoken_ = true;
                live_.Add(mb);
                CallMethod(mb, "Awake", null);
            }
            if (mb.enabled && !mb.onEnabled_ && !mb.destroyed_ && mb.gameObject_.activeInHierarchy)
            {
                mb.onEnabled_ = true;
                CallMethod(mb, "OnEnable", null);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled_) return;
            mb.onEnabled_ = false;
            CallMethod(mb, "OnDisable", null);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (GameObject g in Branch(go))
                foreach (Component c in g.components_.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed_) continue;
                    if (active) Awaken(mb);
                    else { Disable(mb); StopCoroutines(mb, null); }
                }
        }

        // The object and the descendants whose own flag is on: those that change with it.
        static IEnumerable<GameObject> Branch(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.children_.ToArray())
                if (t.gameObject_.activeSelf_) foreach (GameObject g in Branch(t.gameObject_)) yield return g;
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Awaken(mb); else Disable(mb);
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            Disable(mb);
            if (mb.awoken_) CallMethod(mb, "OnDestroy", null);
            live_.Remove(mb);
            StopCoroutines(mb, null);
            CancelInvoke(mb, null);
        }

        // Calls a script's message method by name (any access), with no argument or one; returns what it returns.
        public static object CallMethod(object target, string name, object arg)
        {
            Type type = target.GetType();
            string key = type.FullName + ":" + name;
            if (!methods_.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                         .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods_[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            if (routine == null) { r.handle.done_ = true; return r.handle; }
            r.stack.Push(routine);
            routines_.Add(r);
            Resume(r);
            return r.handle;
        }

        static bool Ready(Routine r)
        {
            switch (r.waitOn)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= r.until;
                case Coroutine c: return c.done_;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Resume(Routine r)
        {
            r.waitOn = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; r.stack.Clear(); break; }
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.waitOn = y;
                if (y is WaitForSeconds s) r.until = Time.time + s.seconds_;
                return;
            }
            r.handle.done_ = true;
            routines_.Remove(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Routine r in routines_.ToArray())
                if (r.owner == (object)owner && (routine == null || r.stack.Contains(routine))) { routines_.Remove(r); r.handle.done_ = true; }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes_.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes_.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes_.Any(i => i.owner == (object)owner && i.method == method);
        }
    }
}
