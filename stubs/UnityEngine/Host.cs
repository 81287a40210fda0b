// Not Unity API: the host's part of the engine stand-in. It runs the player loop at a fixed step so runs repeat:
// Start, FixedUpdate, network step, Update, coroutines, Invoke timers, LateUpdate, end of frame, destroys,
// scene loads. Messages are found by reflection (private too) and ordered by [DefaultExecutionOrder].
// A scene builder's objects get Awake/OnEnable after the builder returns, in execution order, as a scene load does.
// No physics step, no rendering, no time scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 0.02f;
        public static System.IO.TextWriter log;
        public static event Action onReset;
        public static event Action networkStep;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<Component> live = new List<Component>(), pending = new List<Component>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<Type, Messages> types = new Dictionary<Type, Messages>();
        internal static bool inFrame;
        static int loading, seq;
        internal static int frames, levelFrame, updateTick, endTick, scene = -1, nextScene = -1;

        internal class Messages
        {
            public MethodInfo awake, onEnable, start, fixedUpdate, update, lateUpdate, onDisable, onDestroy;
            public int order;
            public bool ticks => start != null || fixedUpdate != null || update != null || lateUpdate != null;
        }

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public int frame;
        }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        // Marks a GameObject as a prefab asset: never live in the scene, kept across scene loads; its copies are live.
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            Changed(go);
            return go;
        }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / frameTime - 1e-4));
        public static bool RunUntil(Func<bool> done, float maxSeconds = 60f)
        {
            int n = (int)Math.Ceiling(maxSeconds / frameTime - 1e-4);
            for (int i = 0; i < n; i++) { if (done()) return true; Frame(); }
            return done();
        }

        public static void Reset()
        {
            inFrame = false;
            loading = 0;
            frameTime = 0.02f;
            pending.Clear();
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parentT == null) DestroyNow(g, false);
            objects.Clear(); live.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
            frames = levelFrame = updateTick = endTick = 0;
            scene = nextScene = -1;
            Input.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Application.Clear();
            PlayerPrefs.Clear();
            Resources.Clear();
            onReset?.Invoke();
        }

        static void Frame()
        {
            inFrame = true;
            frames++;
            Input.BeginFrame();
            Starts();
            // FixedUpdate is sent exactly once per frame here, whatever frameTime is. Unity runs
            // it zero or more times per frame to keep pace with Time.fixedDeltaTime.
            foreach (Component c in live.ToArray()) if (Ticks(c)) Send(c, c.hMsg.fixedUpdate);
            networkStep?.Invoke();
            Starts();
            updateTick++;
            foreach (Component c in live.ToArray()) if (Ticks(c)) Send(c, c.hMsg.update);
            Resume(false);
            Timers();
            foreach (Component c in live.ToArray()) if (Ticks(c)) Send(c, c.hMsg.lateUpdate);
            endTick++;
            Resume(true);
            Destroys();
            inFrame = false;
            if (nextScene >= 0) { int s = nextScene; nextScene = -1; Load(s); }
        }

        static bool Ticks(Component c) => c.hOn && c.hStarted && !c.destroyed;

        static void Starts()
        {
            foreach (Component c in live.ToArray())
                if (c.hOn && !c.hStarted && !c.destroyed) { c.hStarted = true; Send(c, c.hMsg.start); }
        }

        static void Resume(bool end)
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.Ready(end)) c.Step();
        }

        static void Timers()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (!invokes.Contains(t)) continue;
                if (!t.owner.gameObject.live) { t.due += frameTime; continue; }
                for (int n = 0; n < 100 && t.frame < frames && Time.time >= t.due - 1e-4f && invokes.Contains(t); n++)
                {
                    if (t.rate < 0f) invokes.Remove(t);
                    else t.due += t.rate > 0f ? t.rate : frameTime;
                    Call(t.owner, t.method, null);
                }
            }
        }

        static void Destroys()
        {
            for (int n = 0; n < 10; n++)
            {
                var due = destroys.FindAll(d => d.time <= Time.time + 1e-4f);
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.time <= Time.time + 1e-4f);
                foreach (var d in due) DestroyNow(d.obj, false);
                Compact();
            }
        }

        internal static void LoadScene(int index)
        {
            // Outside a frame, the scene loads at once, before this returns. Unity's
            // SceneManager.LoadScene always completes in the next frame.
            if (inFrame) nextScene = index;
            else Load(index);
        }

        static void Load(int index)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null && !g.keep && !g.asset) DestroyNow(g, false);
            Compact();
            destroys.RemoveAll(d => d.obj == null);
            scene = index;
            levelFrame = frames;
            // An index with no registered builder logs its error only after the current scene's
            // objects are destroyed and scene is set to that index. Unity logs the error and
            // leaves the current scene loaded.
            if (!scenes.TryGetValue(index, out Action build)) { Debug.LogError("Scene " + index + " is not registered"); return; }
            loading++;
            try { build(); }
            finally { loading--; }
            var list = new List<Component>(pending);
            pending.Clear();
            list.Sort((a, b) => a.hMsg.order != b.hMsg.order ? a.hMsg.order.CompareTo(b.hMsg.order) : a.hSeq.CompareTo(b.hSeq));
            foreach (Component c in list) { c.hQueued = false; Refresh(c); }
            Destroys();
        }

        internal static void Register(Component c)
        {
            c.hSeq = ++seq;
            c.hMsg = MessagesOf(c.GetType());
            if (!c.hMsg.ticks) return;
            int i = live.Count;
            while (i > 0 && live[i - 1].hMsg.order > c.hMsg.order) i--;
            live.Insert(i, c);
        }

        static Messages MessagesOf(Type t)
        {
            if (types.TryGetValue(t, out Messages m)) return m;
            m = new Messages
            {
                awake = Find(t, "Awake"), onEnable = Find(t, "OnEnable"), start = Find(t, "Start"),
                fixedUpdate = Find(t, "FixedUpdate"), update = Find(t, "Update"), lateUpdate = Find(t, "LateUpdate"),
                onDisable = Find(t, "OnDisable"), onDestroy = Find(t, "OnDestroy"),
                order = t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0
            };
            return types[t] = m;
        }

        static MethodInfo Find(Type type, string name, object arg = null, bool withArg = false)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    ParameterInfo[] p = mi.GetParameters();
                    if (p.Length == 0 || withArg && p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg)))
                        return mi;
                }
            return null;
        }

        // Awake on the first activation, then OnEnable/OnDisable as the component's active-and-enabled state changes.
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.hMsg == null) return;
            bool active = c.gameObject.live;
            if (active && loading > 0 && (!c.hAwoken || c.hEnabled && !c.hOn))
            {
                if (!c.hQueued) { c.hQueued = true; pending.Add(c); }
                return;
            }
            if (active && !c.hAwoken)
            {
                c.hAwoken = true;
                GameObject.Fill(c, 0);
                Send(c, c.hMsg.awake);
                if (c.destroyed) return;
                active = c.gameObject.live;
            }
            bool want = active && c.hEnabled && c.hAwoken;
            if (want != c.hOn) { c.hOn = want; Send(c, want ? c.hMsg.onEnable : c.hMsg.onDisable); }
            if (!active && c.hAwoken && c is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal static void Changed(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) Refresh(c);
            foreach (Transform t in g.transform.children.ToArray()) Changed(t.gameObject);
        }

        internal static void DestroyNow(Object o, bool compact = true)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                Kill(g);
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of " + o.name);
            else if (o is Component c) { Kill(c); c.gameObject.comps.Remove(c); }
            else o.destroyed = true;
            if (compact) Compact();
        }

        static void Compact()
        {
            objects.RemoveAll(x => x.destroyed);
            live.RemoveAll(x => x.destroyed);
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) Kill(c);
            foreach (Transform ch in g.transform.children.ToArray()) Kill(ch.gameObject);
            g.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.hOn) { c.hOn = false; Send(c, c.hMsg.onDisable); }
            if (c.hAwoken) Send(c, c.hMsg?.onDestroy);
            if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
            c.destroyed = true;
        }

        static void Send(Component c, MethodInfo m)
        {
            if (m != null) Invoke(c, m, null);
        }

        // SendMessage and Invoke: the named method (public or private) with no parameter or one taking arg.
        internal static void Call(MonoBehaviour m, string name, object arg, bool withArg = false)
        {
            MethodInfo mi = Find(m.GetType(), name, arg, withArg);
            if (mi == null && !withArg) Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + name + " couldn't be called.");
            else if (mi != null) Invoke(m, mi, mi.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Exception(e.InnerException); }
        }

        internal static void Exception(Exception e) => log?.WriteLine("Exception: " + e);
    }
}
