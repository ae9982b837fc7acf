// Stand-in for the Unity engine (UnityEngine): Host, the stand-in's own player loop (scenes, frames, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in engine: registers and loads scenes, steps frames. A frame runs Start (once),
    /// FixedUpdate and physics per fixed step of scaled time, Update, due Invokes, coroutines, then the
    /// end-of-frame destroys and scene load.
    /// </summary>
    public static class Host
    {
        internal const double Epsilon = 1e-5;

        internal sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        sealed class PendingDestroy
        {
            public Object target;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly Dictionary<MethodInfo, bool> takesArg = new Dictionary<MethodInfo, bool>();

        internal static double now;
        internal static int frameCount;
        internal static int deferAwake;
        // Bumped by every change that can move a collider's box (poses, parents, activation, components).
        internal static int worldVersion;
        static double fixedTime;
        static int busy;
        static int pendingScene = -1;

        /// <summary>Seconds of one frame at timeScale 1.</summary>
        public static float FixedStep { get; set; } = 0.02f;

        /// <summary>The random seed Reset uses (TAXI_SEED, default 1).</summary>
        public static int Seed { get; set; } = ReadSeed();

        public static int CurrentScene { get; private set; } = -1;

        /// <summary>Where the outside services' stand-ins print what they did; null (the tests) prints nothing.</summary>
        public static Action<string> Output { get; set; }

        /// <summary>One line of output, prefixed by the service's name.</summary>
        public static void Print(string service, string line)
        {
            Output?.Invoke(service + ": " + line);
        }

        /// <summary>All live GameObjects in creation order, active or not.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(o => !o.destroyed).ToList(); }
        }

        static int ReadSeed()
        {
            int seed;
            return int.TryParse(Environment.GetEnvironmentVariable("TAXI_SEED"), out seed) ? seed : 1;
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>The first live GameObject with that name, active or not.</summary>
        public static GameObject FindAny(string name)
        {
            return objects.FirstOrDefault(o => !o.destroyed && o.name == name);
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, then runs the scene's builder with Awake/OnEnable
        /// deferred, then wakes the active objects in creation order. During a frame it happens at the frame's end.
        /// </summary>
        public static void LoadScene(int index)
        {
            if (!scenes.ContainsKey(index))
            {
                throw new ArgumentException("No scene registered under build index " + index);
            }
            if (busy > 0)
            {
                pendingScene = index;
                return;
            }
            busy++;
            try
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad)
                    {
                        DestroyNow(go, true);
                    }
                }
                CurrentScene = index;
                deferAwake++;
                try
                {
                    scenes[index]();
                }
                finally
                {
                    deferAwake--;
                }
                WakeAll(objects.ToList());
            }
            finally
            {
                Leave();
            }
        }

        // SceneManager.LoadScene and Application.LoadLevel.
        internal static void RequestScene(int index)
        {
            if (!scenes.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been registered.");
                return;
            }
            LoadScene(index);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                busy++;
                try
                {
                    Frame();
                }
                finally
                {
                    Leave();
                }
            }
        }

        public static void Wait(float seconds)
        {
            Step((int)Math.Ceiling(seconds / FixedStep - 1e-4));
        }

        /// <summary>Destroys everything (awake behaviours get OnDisable and OnDestroy, as when the player quits) and puts time, input, prefs and random back to the start.</summary>
        public static void Reset()
        {
            // Like quitting the player: every awake behaviour gets OnDisable and OnDestroy, then the world is gone.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.awoken && !mb.destroyed)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        Call(mb, "OnDisable", null, false);
                    }
                    Call(mb, "OnDestroy", null, false);
                }
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics.Clear();
            pendingScene = -1;
            busy = 0;
            deferAwake = 0;
            now = 0;
            fixedTime = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Input.acceleration = Vector3.zero;
            PlayerPrefs.Load();
            Random.InitState(Seed);
            CurrentScene = -1;
        }

        static void Frame()
        {
            frameCount++;
            now += Time.deltaTime;
            StartAll();
            // FixedUpdate and physics run once per fixed step of scaled time (not at all while paused).
            for (int n = 0; fixedTime + FixedStep <= now + Epsilon && n < 10; n++)
            {
                fixedTime += FixedStep;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started && Runs(mb))
                    {
                        Call(mb, "FixedUpdate", null, false);
                    }
                }
                Physics.Simulate();
            }
            fixedTime = Math.Max(fixedTime, now - FixedStep);
            StartAll();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Runs(mb))
                {
                    Call(mb, "Update", null, false);
                }
            }
            RunInvokes();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.Stop();
                }
                else if (co.Ready())
                {
                    co.Advance();
                }
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.enableCalled && mb.gameObject.activeInHierarchy;
        }

        static void StartAll()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null, false);
                }
            }
        }

        // Invokes keep running while their behaviour is disabled or inactive, until cancelled or destroyed.
        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv))
                {
                    continue;
                }
                if (inv.target.destroyed)
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (inv.due > now + Epsilon)
                {
                    continue;
                }
                if (inv.rate < 0f)
                {
                    invokes.Remove(inv);
                }
                else
                {
                    inv.due += Math.Max(inv.rate, 1e-3f);
                }
                if (!Call(inv.target, inv.method, null, false))
                {
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                }
            }
        }

        // End of the outermost frame or load: due destroys, then a requested scene load.
        static void Leave()
        {
            busy--;
            if (busy > 0)
            {
                return;
            }
            foreach (PendingDestroy d in destroys.ToArray())
            {
                if (d.due <= now + Epsilon)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target, true);
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        // Object.Destroy: done at the end of the current (or, between frames, the next) frame or scene load.
        internal static void QueueDestroy(Object target, float delay)
        {
            destroys.Add(new PendingDestroy { target = target, due = now + Math.Max(0f, delay) });
        }

        internal static void DestroyNow(Object target, bool messages)
        {
            if (!target)
            {
                return;
            }
            worldVersion++;
            GameObject go = target as GameObject;
            if (go == null)
            {
                Component c = (Component)target;
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour single = c as MonoBehaviour;
                if (single != null && messages)
                {
                    Disable(single);
                    if (single.awoken)
                    {
                        Call(single, "OnDestroy", null, false);
                    }
                }
                c.destroyed = true;
                c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
                behaviours.RemoveAll(x => ReferenceEquals(x, c));
                return;
            }
            List<GameObject> tree = Subtree(go);
            if (messages)
            {
                foreach (GameObject g in tree)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                    {
                        Disable(mb);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (mb.awoken && !mb.destroyed)
                        {
                            Call(mb, "OnDestroy", null, false);
                        }
                    }
                }
            }
            go.transform.Attach(null);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(root.transform, list);
            return list;
        }

        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                AddTree(child, list);
            }
        }

        internal static bool[] ActiveStates(List<GameObject> tree)
        {
            return tree.Select(g => g.activeInHierarchy).ToArray();
        }

        // After SetActive or a new parent: OnDisable (and coroutines stopped) for what went inactive,
        // Awake/OnEnable for what became active.
        internal static void ActivationChanged(List<GameObject> tree, bool[] before)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                if (go.destroyed)
                {
                    continue;
                }
                bool active = go.activeInHierarchy;
                if (before[i] && !active)
                {
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    {
                        Disable(mb);
                        foreach (Coroutine co in coroutines.ToArray())
                        {
                            if (ReferenceEquals(co.owner, mb))
                            {
                                co.Stop();
                            }
                        }
                    }
                }
                else if (!before[i] && active && deferAwake == 0)
                {
                    WakeAll(new List<GameObject> { go });
                }
            }
        }

        internal static void WakeAll(List<GameObject> list)
        {
            foreach (GameObject go in list)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    Wake(mb);
                }
            }
        }

        // Awake once, then OnEnable if enabled, for a behaviour on an active object.
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
            }
            if (!mb.destroyed && mb.enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable", null, false);
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable", null, false);
            }
        }

        /// <summary>
        /// The named instance method, public or not, from the most derived class that declares one
        /// (preferring the one taking an argument when there is one).
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            (Type, string, bool) key = (type, name, withArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1)
                    .ToArray();
                found = candidates.FirstOrDefault();
            }
            methods[key] = found;
            if (found != null)
            {
                takesArg[found] = found.GetParameters().Length == 1;
            }
            return found;
        }

        /// <summary>Calls a message; an exception it throws is logged and the frame goes on. False if there is no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, withArg);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(mb, takesArg[m] ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }
}
