// The engine's player loop, which Unity itself hides: the object registry, message dispatch, coroutines, Invoke,
// deferred Destroy and the frame driver (RunFrame) that the host calls once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        static float fixedAccumulator;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

        /// <summary>Runs one frame of deltaTime seconds: pending Starts, FixedUpdate, Update, Invokes, coroutines,
        /// LateUpdate, the cameras' render messages, OnGUI (Layout, then Repaint), end-of-frame coroutines, then the pending destroys.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                Broadcast("FixedUpdate");
                Time.inFixedTimeStep = false;
                ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
            }
            Broadcast("Update");
            RunInvokes();
            ResumeCoroutines(c => c.ReadyAfterUpdate());
            Broadcast("LateUpdate");
            Canvas.SendWillRenderCanvases();
            RenderCameras();
            // OnGUI runs once per GUI event: a Layout, then the Repaint.
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                // Only Layout and Repaint events reach OnGUI in this stub. Unity also sends input
                // events such as mouse and key events to OnGUI, and these never arrive here.
                Event.current = new Event { type = type };
                GUI.BeginFrame();
                Broadcast("OnGUI");
            }
            Event.current = null;
            ResumeCoroutines(c => c.waitFor is WaitForEndOfFrame);
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames of deltaTime until the given game time has passed.</summary>
        public static void RunFrames(float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds - 1e-5f;
            while (Time.time < end) RunFrame(deltaTime);
        }

        /// <summary>Destroys every object and clears the engine's state: a new player session.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            fixedAccumulator = 0f;
            Time.ResetClock();
            Input.ResetAll();
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.ResetScenes();
            Application.ResetState();
            Screen.ResetState();
            Resources.ClearCache();
            EventSystems.EventSystem.current = null;
        }

        internal static void Register(GameObject go)
        {
            go.sceneField = SceneManagement.SceneManager.GetActiveScene();
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            var list = new List<GameObject> { root };
            foreach (Transform c in root.transform.children.ToList()) list.AddRange(Hierarchy(c.gameObject));
            return list;
        }

        static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is Behaviour b && !b.destroyed && b.enabledField && b.awoken) yield return b;
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Behaviour b in LiveBehaviours())
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    any = true;
                    Message(b, "Start");
                }
            }
        }

        // Each enabled camera renders: OnWillRenderObject to the objects with an enabled Renderer, then
        // OnRenderImage(a screen-sized source, the camera's target texture or null) on the camera's object. Nothing is drawn.
        static void RenderCameras()
        {
            foreach (Camera cam in LiveBehaviours().OfType<Camera>().Where(c => c.started).ToList())
            {
                // Every object with an enabled Renderer gets this once per camera, seen or not,
                // while Unity sends it only for objects the camera renders.
                Broadcast("OnWillRenderObject", b => b.GetComponent<Renderer>() is Renderer r && r.enabled);
                // Only OnWillRenderObject and OnRenderImage are sent here. Unity also sends
                // OnPreCull, OnPreRender and OnPostRender to camera scripts, and this stub never
                // calls them.
                Broadcast("OnRenderImage", b => b.gameObject == cam.gameObject, new RenderTexture(Screen.width, Screen.height, 24), cam.targetTexture);
            }
        }

        // A message to every started, enabled behaviour, or only to those that the filter lets through.
        static void Broadcast(string message, Func<Behaviour, bool> filter = null, params object[] args)
        {
            foreach (Behaviour b in LiveBehaviours())
                if (b.started && !b.destroyed && b.isActiveAndEnabled && (filter == null || filter(b))) Message(b, message, args);
        }

        // Awake (once) and OnEnable for a component whose object is active.
        internal static void Activate(Component c)
        {
            if (c.gameObject.isAsset || c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Message(c, "Awake");
            }
            if (c is Behaviour b && b.enabledField && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Message(b, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.enableCalled)
            {
                b.enableCalled = false;
                Message(b, "OnDisable");
            }
            if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
        }

        internal static void ApplyActivation(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (KeyValuePair<GameObject, bool> entry in before)
            {
                GameObject go = entry.Key;
                if (go.destroyed || go.isAsset) continue;
                bool now = go.activeInHierarchy;
                if (now == entry.Value) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (go.activeInHierarchy != now) break;
                    if (now) Activate(c); else Deactivate(c);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy || b.gameObject.isAsset) return;
            if (b.enabledField) Activate(b);
            else if (b.enableCalled)
            {
                b.enableCalled = false;
                Message(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        static void RunDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time + 1e-6f).ToList();
            foreach (var p in due) pendingDestroys.Remove(p);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = Hierarchy(go);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToList()) if (g.activeInHierarchy) Deactivate(c);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToList())
                    {
                        if (c.awoken) Message(c, "OnDestroy");
                        if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvokes(mb, null); }
                        c.destroyed = true;
                    }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
                return;
            }
            if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component."); return; }
                if (comp.gameObject.activeInHierarchy) Deactivate(comp);
                if (comp.awoken) Message(comp, "OnDestroy");
                if (comp is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvokes(mb, null); }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        // Scene load: every root object not kept by DontDestroyOnLoad goes.
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            pendingDestroys.RemoveAll(p => Object.IsNull(p.Key));
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && !m.IsAbstract));
            found = list.ToArray();
            methodCache[key] = found;
            return found;
        }

        static MethodInfo Pick(MethodInfo[] methods, object arg, bool withArg)
        {
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (withArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
                if (!withArg && ps.Length == 0) return m;
            }
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) return m;
                if (ps.Length == 1 && arg != null && arg is IConvertible && ps[0].ParameterType.IsPrimitive) return m;
            }
            return null;
        }

        static object[] Args(MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return new object[0];
            if (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, ps[0].ParameterType);
            return new[] { arg };
        }

        // A Unity message: no argument unless given; an IEnumerator result runs as a coroutine; exceptions are logged.
        internal static void Message(Component c, string name, params object[] args)
        {
            MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(m.IsStatic ? null : c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb && mb.isActiveAndEnabled) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void CallAssetMessage(Object o, string name)
        {
            MethodInfo m = Pick(Methods(o.GetType(), name), null, false);
            if (m == null) return;
            try { m.Invoke(o, new object[0]); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // SendMessage to one receiver: true when it has the method.
        internal static bool SendTo(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Pick(Methods(mb.GetType(), name), arg, arg != null);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(m.IsStatic ? null : mb, Args(m, arg));
                if (result is IEnumerator routine && mb.isActiveAndEnabled) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Pick(Methods(mb.GetType(), name), arg, arg != null);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            try { return m.Invoke(m.IsStatic ? null : mb, Args(m, arg)); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(x => x.owner == (object)owner && which(x)).ToList()) Stop(c);
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            if (c.child != null && !c.child.done) Stop(c.child);
        }

        static void Finish(Coroutine c)
        {
            Stop(c);
            if (c.parent != null && !c.parent.done) Step(c.parent);
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            c.waitFor = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done) return;
            if (!more)
            {
                Finish(c);
                return;
            }
            object y = c.routine.Current;
            c.waitFor = y;
            c.startTime = Time.time;
            c.startRealtime = Time.realtimeSinceStartup;
            c.startFrame = Time.frameCount;
            if (y is CustomYieldInstruction) { }
            else if (y is IEnumerator nested)
            {
                var child = new Coroutine { owner = c.owner, routine = nested, parent = c };
                c.child = child;
                c.waitFor = child;
                coroutines.Add(child);
                Step(child);
            }
            else if (y is Coroutine other)
            {
                c.waitFor = other;
                if (other.done) c.waitFor = null;
            }
        }

        static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.startFrame == Time.frameCount && !(c.waitFor is WaitForEndOfFrame || c.waitFor is WaitForFixedUpdate)) continue;
                if (c.waitFor is Coroutine child && !child.done) continue;
                if (Object.IsNull(c.owner) || !c.owner.gameObject.activeInHierarchy) continue;
                if (ready(c)) Step(c);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.Where(x => x.time <= Time.time + 1e-6f).ToList())
            {
                if (Object.IsNull(i.owner)) { invokes.Remove(i); continue; }
                if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
                if (i.owner.gameObject.activeInHierarchy) CallByName(i.owner, i.method, null);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal Coroutine parent, child;
        internal bool done;
        internal float startTime, startRealtime;
        internal int startFrame;

        internal bool ReadyAfterUpdate()
        {
            switch (waitFor)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= startTime + w.seconds - 1e-5f;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case WaitForEndOfFrame _: return false;
                case WaitForFixedUpdate _: return false;
                case Coroutine c: return c.done;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float waitUntil;
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; waitUntil = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < waitUntil - 1e-5f; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    /// <summary>
    /// Only done, isDone and completed exist here, while Unity's AsyncOperation also has progress,
    /// priority and allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        /// <summary>
        /// In this stub a handler added after Complete has run is never called, whereas Unity calls
        /// a handler registered after completion at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { done = true; completed?.Invoke(this); }
    }
}
