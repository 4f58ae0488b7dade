// Stand-in for the Unity engine (UnityEngine): the scene, the frame loop, levels and the host's
// calls. Unity itself runs frames and loads scenes; here the host (the example, a test) does it
// through the static class Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class World
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> pending = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static int building, pendingLevel = -1;
        internal static bool inFrame;
        static float fixedTime;

        internal static void Pending(Component c) { pending.Add(c); }

        internal static void EndBuild()
        {
            if (--building == 0) WakePending();
        }

        internal static void WakePending()
        {
            while (pending.Count > 0)
            {
                var list = pending.ToArray();
                pending.Clear();
                foreach (var c in list) Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || pending.Contains(mb) || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static void Enable(GameObject go)
        {
            foreach (var g in Tree(go).ToArray())
                foreach (var c in g.components.ToArray()) Wake(c);
        }

        internal static void Disable(GameObject go)
        {
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToArray())
                foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => m.live).ToArray())
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
        }

        /// <summary>Calls the most derived method of that name, private ones included, with the one
        /// argument (a message) or none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool message = false)
        {
            string key = mb.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[key] = found = list.ToArray();
            }
            MethodInfo method = message && arg != null ? found.FirstOrDefault(m => m.GetParameters().Length == 1) : null;
            method = method ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return false;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the script's own exception with its stack, so it reaches the host and
                // ends the current frame or build, while Unity logs it and goes on with the other
                // scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        static MonoBehaviour[] Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.live).ToArray();
        }

        static void Starts()
        {
            foreach (var mb in Live().Where(m => !m.started))
            {
                // An earlier Start of this pass may have turned it off: it starts once live again.
                if (!mb.live) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (var mb in Live())
                if (mb.live && mb.started) Call(mb, message);
        }

        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.frameDeltaTime = dt * Time.timeScale;
            Time.time += Time.frameDeltaTime;
            Time.unscaledTime += dt;
            inFrame = true;
            try
            {
                Starts();
                fixedTime += Time.frameDeltaTime;
                // Every whole fixed step in the frame's scaled time runs, with no cap, so one long
                // frame can run many FixedUpdates; Unity limits that catch-up by
                // Time.maximumDeltaTime.
                while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
                {
                    fixedTime -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    Each("FixedUpdate");
                    // Bodies move only by their velocity, with no gravity, drag or collisions;
                    // Unity's physics step applies all of these.
                    foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToArray())
                        body.transform.position += body.velocity * Time.fixedDeltaTime;
                    foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>().ToArray())
                        body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                }
                Starts();
                // Only Update runs here: there is no LateUpdate pass, unlike Unity, which calls
                // LateUpdate after Update and the coroutines.
                Each("Update");
                foreach (var invocation in invokes.ToArray())
                {
                    while (Time.time >= invocation.due - 1e-5f && invokes.Contains(invocation))
                    {
                        if (invocation.owner == null) { invokes.Remove(invocation); break; }
                        if (invocation.rate <= 0) invokes.Remove(invocation);
                        else invocation.due += invocation.rate;
                        Call(invocation.owner, invocation.method);
                    }
                }
                foreach (var coroutine in coroutines.ToArray())
                {
                    if (coroutine.startFrame == Time.frameCount) continue;
                    if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext())
                        coroutines.Remove(coroutine);
                }
                foreach (var load in loads.ToArray())
                {
                    // Progress rises a fixed 0.3 a frame up to 0.9, so a load that starts at 0
                    // with activation allowed is done on its third frame (0.3, 0.6, 0.9); Unity's
                    // progress follows the actual loading.
                    load.progress = Math.Min(0.9f, load.progress + 0.3f);
                    if (load.progress >= 0.9f && load.allowSceneActivation)
                    {
                        loads.Remove(load);
                        load.progress = 1f;
                        load.isDone = true;
                        pendingLevel = load.level;
                    }
                }
                var destroyed = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in destroyed) DestroyNow(o);
            }
            finally
            {
                inFrame = false;
                Time.inFixedStep = false;
                Input.EndFrame();
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadLevel(level);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Disable(go);
                var tree = Tree(go).ToArray();
                foreach (var g in tree)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToArray())
                        Call(mb, "OnDestroy");
                go.transform.SetParent(null, false);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void LoadLevel(int index)
        {
            if (inFrame) { pendingLevel = index; return; }
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
                DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].Key;
            building++;
            try { levels[index].Value(); }
            finally { EndBuild(); }
        }

        internal static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray())
            {
                try { DestroyNow(go); } catch (Exception) { }
            }
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear(); pending.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            loads.Clear(); levels.Clear(); resources.Clear(); PlayerPrefs.prefs.Clear();
            building = 0; pendingLevel = -1; fixedTime = 0; inFrame = false;
            Time.time = Time.unscaledTime = Time.frameDeltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1; Time.frameCount = 0;
            Input.Clear();
            Application.isPlaying = true;
            Application.loadedLevel = -1;
            Application.loadedLevelName = string.Empty;
        }
    }

    /// <summary>The host's part, which Unity does itself: running frames, levels, resources and input.</summary>
    public static class Host
    {
        /// <summary>Ends every object and clears time, PlayerPrefs, input, levels and resources.</summary>
        public static void Reset() { World.Reset(); }

        /// <summary>Names the next level in build order, with the builder that makes its objects.</summary>
        public static void AddLevel(string name, Action build) { World.levels.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Builds objects as a scene holds them: they come alive (Awake, OnEnable) only once
        /// the builder has set their fields.</summary>
        public static void Build(Action build)
        {
            World.building++;
            try { build(); }
            finally { World.EndBuild(); }
        }

        /// <summary>Registers an asset for Resources.Load; a game object becomes a prefab, outside the
        /// scene. Build a prefab inside Build, so that it never comes alive.</summary>
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                foreach (var g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
                {
                    g.isAsset = true;
                    World.objects.Remove(g);
                    World.pending.RemoveAll(c => c.gameObject == g);
                }
            }
            World.resources[path] = asset;
        }

        public static void Frame(float deltaTime = 1 / 30f) { World.Frame(deltaTime); }

        public static void Run(float seconds, float deltaTime = 1 / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) World.Frame(deltaTime);
        }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        /// <summary>The button reads as down for the next frame.</summary>
        public static void PressButton(string name) { Input.buttonsDown.Add(name); }

        public static void SetMouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            Input.mouseHeld = held;
        }

        /// <summary>False runs the scripts as the editor does outside play mode.</summary>
        public static void SetPlaying(bool playing) { Application.isPlaying = playing; }
    }
}
