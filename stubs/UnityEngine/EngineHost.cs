// Stand-in for the Unity engine's player loop and scene loading (UnityEngine). The host program registers a
// builder for each build index, loads a scene and runs the game forward in frames of fixed length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Action> posted = new List<Action>();
        internal static bool building;
        internal static List<GameObject> built = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int? pendingScene;
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The length of one frame in game seconds.</summary>
        public static float FrameTime = 0.05f;
        // Game time adds up frame lengths in floats; a due time within this much has come.
        const float Tolerance = 1e-3f;
        public static int ActiveScene { get; private set; } = -1;
        /// <summary>Exceptions thrown by scripts; like Unity, the engine logs them and goes on.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        /// <summary>Forgets every object, timer and setting, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); posted.Clear(); asyncLoads.Clear();
            builders.Clear(); Errors.Clear();
            pendingScene = null; ActiveScene = -1;
            Time.time = Time.deltaTime = 0; Time.frameCount = 0; Time.timeScale = 1;
            Application.Reset();
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(int buildIndex, Action builder) => builders[buildIndex] = builder;

        /// <summary>Loads a scene at once (the game's own loads happen at the end of a frame).</summary>
        public static void LoadScene(int buildIndex)
        {
            pendingScene = null;
            var old = objects.Where(g => g.transform.parent == null && !g.keep && !g.asset).ToList();
            foreach (GameObject g in old) if (g.activeInHierarchy) Deactivate(g);
            foreach (GameObject g in old) DestroyNow(g);
            ActiveScene = buildIndex;
            building = true;
            built.Clear();
            // An index with no registered builder throws KeyNotFoundException here, unlike Unity,
            // which logs an error that the scene is not in the build and loads nothing.
            try { builders[buildIndex](); }
            finally { building = false; }
            foreach (GameObject g in built.ToList()) if (g.transform.parent == null && g.activeInHierarchy) Activate(g);
        }
        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        /// <summary>Marks an object as an asset (a prefab): it is out of the scene and only its copies run.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.asset = true;
            return go;
        }

        /// <summary>Runs an action at the start of the next frame, as a plug-in's callback would arrive.</summary>
        public static void Post(Action action) => posted.Add(action);

        /// <summary>Runs the game forward for the given game seconds (real seconds when time is frozen).</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            // Every frame lasts FrameTime times the time scale, so game time is exact and
            // repeatable, unlike Unity, where deltaTime follows the real time the frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var actions = posted.ToList();
            posted.Clear();
            foreach (Action a in actions) Guard(a);

            var live = Behaviours().ToList();
            foreach (Behaviour b in live.Where(b => !b.started))
            {
                if (!b.isActiveAndEnabled) continue;
                b.started = true;
                if (b is MonoBehaviour mb && Call(mb, "Start", new object[0]) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            foreach (Behaviour b in live) if (b.isActiveAndEnabled && b is MonoBehaviour mb) Call(mb, "Update", new object[0]);
            foreach (Behaviour b in live) if (b.isActiveAndEnabled) Guard(b.Tick);

            foreach (Invocation i in invokes.Where(i => i.at <= Time.time + Tolerance).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i) || !i.owner || !i.owner.isActiveAndEnabled) continue;
                invokes.Remove(i);
                Call(i.owner, i.method, new object[0]);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
            foreach (Behaviour b in live) if (b.isActiveAndEnabled && b is MonoBehaviour mb) Call(mb, "LateUpdate", new object[0]);

            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            foreach (AsyncOperation op in asyncLoads.FindAll(op => op.allowSceneActivation))
            {
                asyncLoads.Remove(op);
                pendingScene = op.scene;
                op.isDone = true;
            }
            if (pendingScene is int next) LoadScene(next);
        }

        static IEnumerable<Behaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.awoken);

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case null: return Time.frameCount > co.yieldFrame;
                case WaitForSeconds _: return Time.time >= co.resumeAt - Tolerance && Time.frameCount > co.yieldFrame;
                // Blocks the frame for up to 15 real seconds while the download runs, then resumes
                // the coroutine even if the download has not finished, unlike Unity, which never
                // blocks and resumes only once the request is done.
                case WWW www: www.Wait(); return true;
                default: return true;
            }
        }

        internal static void Advance(Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.waitingFor = y;
                    co.yieldFrame = Time.frameCount;
                    if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e) { Log(e); }
            coroutines.Remove(co);
        }

        internal static void Awaken(Component c)
        {
            if (building || !(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour mb) Call(mb, "Awake", new object[0]);
            }
            if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.enableCalled = true;
            if (b is MonoBehaviour mb) Call(mb, "OnEnable", new object[0]);
        }

        internal static void Disable(Behaviour b)
        {
            b.enableCalled = false;
            if (b is MonoBehaviour mb) Call(mb, "OnDisable", new object[0]);
        }

        internal static void Activate(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList())
                if (g.activeInHierarchy && !c.destroyed) Awaken(c);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                if (b.enableCalled) Disable(b);
            coroutines.RemoveAll(co => co.owner.gameObject == g);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Component c)
            {
                if (c is Behaviour b && b.enableCalled) Disable(b);
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", new object[0]);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            if (g.activeInHierarchy) Deactivate(g);
            g.transform._parent?.children.Remove(g.transform);
            g.transform._parent = null;
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
                Call(mb, "OnDestroy", new object[0]);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
            coroutines.RemoveAll(co => co.owner.gameObject == g);
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>Calls a message on a script by name, private ones and those of base classes too, as Unity does.</summary>
        public static object Call(MonoBehaviour target, string name, object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            catch (ArgumentException e) { Log(e); }
            return null;
        }

        public static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return methods[(type, name, argCount)] = found;
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Log(e); }
        }

        static void Log(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Finds a live object of the loaded scenes by name.</summary>
        public static GameObject FindByName(string name) => objects.FirstOrDefault(g => g.name == name && !g.transform.root.gameObject.asset);
    }
}
