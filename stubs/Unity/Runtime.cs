// Stands in for the Unity player loop: the world of objects, frames and time, the lifecycle
// messages (called by name through reflection), coroutines, destruction at the end of a frame,
// scene loads, and the API the console host and the tests drive it with (StandIn.Runtime).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<(double at, Action act)> timers = new List<(double, Action)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int holding, buildingAsset, frame, fixedSteps, releaseFrame = -1, loadedFrame = -1;
        internal static double time;
        internal static bool inFrame, inFixed, busy;
        static string pendingLoad, dataPath;

        public static string ActiveSceneName { get; private set; } = "";

        /// <summary>Set by Application.Quit: the host reads no further command.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static string DataPath
        {
            get
            {
                if (dataPath == null)
                {
                    var env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
                    // Unlike Unity's per-platform persistentDataPath, the folder is the
                    // GAME_PERSISTENT_DATA_PATH environment variable when it is set and not empty,
                    // or else PersistentData beside the program. The folder is created on first
                    // use.
                    dataPath = string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "PersistentData") : env;
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        // ---- host-facing API ----

        public static void Reset(string persistentDataPath)
        {
            foreach (var go in objects)
            {
                go.dead = true;
                foreach (var c in go.comps) c.dead = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear();
            scenes.Clear(); prefabs.Clear(); timers.Clear(); loads.Clear();
            Resources.cache.Clear();
            holding = buildingAsset = frame = fixedSteps = 0;
            releaseFrame = loadedFrame = -1;
            time = 0;
            inFrame = inFixed = busy = false;
            pendingLoad = null;
            ActiveSceneName = "";
            QuitRequested = false;
            SceneManager.ClearHandlers();
            UnityEngine.Random.InitState(Environment.TickCount);
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            dataPath = persistentDataPath;
            if (dataPath != null) Directory.CreateDirectory(dataPath);
            PlayerPrefs.Reload();
        }

        public static void Boot(Assembly game)
        {
            foreach (var t in game.GetTypes())
                foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) Safe(() => m.Invoke(null, null));
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterPrefab(string name, GameObject prefab) => prefabs[name] = prefab;

        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            buildingAsset++;
            holding++;
            try
            {
                var root = new GameObject(name);
                build?.Invoke(root);
                return root;
            }
            finally { buildingAsset--; holding--; }
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Wait(float seconds)
        {
            double end = time + seconds;
            // A wait does not end on the frame a scene loaded: the new scene starts and updates once more.
            while (time + 1e-6 < end || loadedFrame == frame) Frame();
        }

        public static void Tap(GameObject go) => Press(go, 1);
        public static void Hold(GameObject go) => Press(go, 25);

        public static IEnumerable<GameObject> Roots()
        {
            var live = objects.Where(g => !g.dead && g.transform.parentT is null && !g.asset).ToList();
            return live.Where(g => !g.dontDestroyOnLoad).Concat(live.Where(g => g.dontDestroyOnLoad)).ToList();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                frame++;
                // Time is not a clock: each frame adds exactly 1/60 s, and the loop below runs
                // FixedUpdate once per 0.02 s reached. So six frames (0.1 s) give five fixed
                // steps, and a single frame gives zero or one; Unity uses real, scaled time
                // instead.
                time = frame / 60.0;
                Starts();
                while ((fixedSteps + 1) * 0.02 <= time + 1e-9)
                {
                    fixedSteps++;
                    inFixed = true;
                    foreach (var b in behaviours.ToArray()) if (b.on && b is MonoBehaviour) Send(b, "FixedUpdate");
                    inFixed = false;
                }
                Starts();
                foreach (var b in behaviours.ToArray()) if (b.on && b.started && b is MonoBehaviour) Send(b, "Update");
                foreach (var t in timers.ToArray())
                    if (t.at <= time + 1e-6) { timers.Remove(t); Safe(t.act); }
                foreach (var b in behaviours.ToArray()) if (b.on && b is Animator a) a.Tick(Time.deltaTime);
                foreach (var c in coroutines.ToArray()) if (!c.done && Ready(c)) Step(c);
                foreach (var c in coroutines.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame && !c.owner.dead) Step(c);
                coroutines.RemoveAll(c => c.done);
                while (doomed.Count > 0)
                {
                    var list = doomed.ToArray();
                    doomed.Clear();
                    foreach (var o in list) DestroyNow(o);
                }
                objects.RemoveAll(g => g.dead);
                behaviours.RemoveAll(b => b.dead);
            }
            finally { inFrame = inFixed = false; }
            var name = pendingLoad;
            pendingLoad = null;
            AsyncOperation op = null;
            // An async load completes only when no direct load is pending, at most one per frame,
            // once activation is allowed and its ready frame is reached. No real loading time
            // passes.
            if (name == null && (op = loads.Find(o => o.allow && frame >= o.readyFrame)) != null)
            {
                loads.Remove(op);
                name = op.scene;
            }
            if (name != null) { LoadNow(name); loadedFrame = frame; }
            if (op != null) op.done = true;
        }

        // ---- frames, lifecycle ----

        static void Starts()
        {
            foreach (var b in behaviours.ToArray())
                if (b.on && !b.started && b is MonoBehaviour)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        internal static void After(float seconds, Action act) => timers.Add((time + seconds, act));

        internal static bool IsAsset(GameObject go)
        {
            for (var t = go.transform; t is not null; t = t.parentT) if (t.gameObject.asset) return true;
            return false;
        }

        internal static void Refresh(Behaviour b)
        {
            if (holding > 0 || b.dead || b.go.dead || IsAsset(b.go)) return;
            if (b.go.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                b.Awoke();
                if (b.dead) return;
            }
            bool on = b.awoken && b.enabledFlag && b.go.activeInHierarchy;
            if (on && !b.on) { b.on = true; b.Enabled(); }
            else if (!on && b.on) { b.on = false; b.Disabled(); }
            if (!b.go.activeInHierarchy) StopCoroutines(b, c => true);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (holding > 0) return;
            foreach (var c in go.comps.ToArray()) if (c is Behaviour b) Refresh(b);
            foreach (var ch in go.transform.children.ToArray()) RefreshTree(ch.gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(all).Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        // Calls a message by name (0 or 1 parameter), as Unity's messages and SendMessage do.
        internal static void Send(Behaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                // A one-parameter message gets null, which reflection turns into the default for a
                // value-type parameter, such as false for a bool. Unity passes real data instead,
                // such as a pause flag or a collision.
                var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[1]);
                if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void SendAll(GameObject go, string name)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour b && !b.dead) Send(b, name);
        }

        internal static void Safe(Action act)
        {
            try { act(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.dead || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.owner.dead) { c.done = true; return false; }
            return c.wait switch
            {
                WaitForEndOfFrame => false,
                WaitForSeconds => frame > c.waitFrame && time + 1e-6 >= c.until,
                Coroutine o => o.done,
                AsyncOperation op => op.done,
                _ => frame > c.waitFrame,
            };
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                if (top.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = top.Current;
                c.waitFrame = frame;
                if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
                return;
            }
        }

        internal static void StopCoroutines(Behaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, owner) && which(c)) c.done = true;
        }

        // ---- destruction ----

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.dead || doomed.Contains(obj)) return;
            doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.dead) return;
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
            if (obj is Component c)
            {
                if (c is Behaviour b) Unload(new List<Behaviour> { b });
                c.dead = true;
                c.go.comps.Remove(c);
                return;
            }
            if (obj is not GameObject go) { obj.dead = true; return; }
            var all = new List<GameObject>();
            void Collect(GameObject g) { all.Add(g); foreach (var ch in g.transform.children) Collect(ch.gameObject); }
            Collect(go);
            Unload(all.SelectMany(g => g.comps.OfType<Behaviour>()).ToList());
            foreach (var g in all)
            {
                g.dead = true;
                foreach (var x in g.comps) x.dead = true;
            }
            go.transform.Link(null);
        }

        static void Unload(List<Behaviour> list)
        {
            foreach (var b in list) if (b.on) { b.on = false; b.Disabled(); }
            foreach (var b in list)
            {
                if (b.awoken && b is MonoBehaviour) Send(b, "OnDestroy");
                StopCoroutines(b, c => true);
            }
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            // Between frames, as when the host calls it, the scene loads at once; inside a frame
            // or during input it waits until the end of Frame. Unity always completes LoadScene in
            // the next frame.
            if (inFrame || busy) pendingLoad = name;
            else LoadNow(name);
        }

        static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it.");
                return;
            }
            // objects made before the first scene (RuntimeInitializeOnLoadMethod) join it
            if (ActiveSceneName != "")
                foreach (var go in objects.ToArray())
                    if (!go.dead && go.transform.parentT is null && !go.asset && !go.dontDestroyOnLoad) DestroyNow(go);
            doomed.RemoveAll(o => o.dead);
            objects.RemoveAll(g => g.dead);
            behaviours.RemoveAll(b => b.dead);
            coroutines.RemoveAll(c => c.done);
            ActiveSceneName = name;
            holding++;
            try { build(); }
            finally { holding--; }
            foreach (var b in behaviours.ToArray()) Refresh(b);
            Safe(() => SceneManager.Raise(new Scene(name)));
        }

        internal static GameObject[] SceneRoots(string name) =>
            name == ActiveSceneName ? Roots().Where(g => !g.dontDestroyOnLoad).ToArray() : new GameObject[0];

        internal static GameObject Find(string name)
        {
            GameObject kept = null;
            foreach (var go in objects)
                if (!go.dead && go.name == name && go.activeInHierarchy && !IsAsset(go))
                {
                    if (!go.transform.root.gameObject.dontDestroyOnLoad) return go;
                    kept ??= go;
                }
            return kept;
        }

        // ---- touches ----

        static bool Touchable(GameObject go)
        {
            // Unlike an EventSystem raycast, nothing checks for a Graphic, a raycast target or an
            // object drawn on top. A touch is stopped only by the object being inactive, being
            // part of a prefab, or having an ancestor CanvasGroup with blocksRaycasts off.
            if (go == null || !go.activeInHierarchy || IsAsset(go)) return false;
            for (var t = go.transform; t is not null; t = t.parentT)
            {
                var g = t.gameObject.GetComponent<CanvasGroup>();
                if (g != null && !g.blocksRaycasts) return false;
            }
            return true;
        }

        static void Fire(GameObject go, EventTriggerType type)
        {
            var trigger = go.GetComponent<EventTrigger>();
            if (trigger == null) return;
            var data = new BaseEventData();
            foreach (var e in trigger.triggers.ToArray())
                if (e.eventID == type && e.callback != null) Safe(() => e.callback.Invoke(data));
        }

        /// <summary>Input reaches a scene loaded at the end of the last frame only after its Starts, as in Unity.</summary>
        public static void BeforeInput()
        {
            busy = true;
            try { Starts(); }
            finally { busy = false; }
        }

        static void Press(GameObject go, int steps)
        {
            BeforeInput();
            if (!Touchable(go))
            {
                Debug.LogWarning("Nothing touched: '" + go?.name + "' is inactive or covered.");
                return;
            }
            busy = true;
            try { Fire(go, EventTriggerType.PointerEnter); Fire(go, EventTriggerType.PointerDown); }
            finally { busy = false; }
            int end = fixedSteps + steps;
            while (fixedSteps < end) Frame();
            releaseFrame = frame + 1;
            busy = true;
            try
            {
                Fire(go, EventTriggerType.PointerUp);
                Fire(go, EventTriggerType.PointerExit);
                var button = go.GetComponent<Button>();
                if (button != null && button.on && button.IsInteractable()) Safe(button.onClick.Invoke);
            }
            finally { busy = false; }
            Frame();
        }
    }
}
