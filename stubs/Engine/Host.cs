// Stand-in for the game engine's player loop: it loads the scenes that the host registered, runs
// frames (Start, FixedUpdate, bodies, WaitForFixedUpdate, Update, other coroutines, end of frame),
// delivers input, contacts and visibility, and reports sounds, logs, addresses, errors and the quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the whole scene as plain lists. Load clears every list and calls the scene's builder.
    /// Step then advances one frame: it calls Awake, Start and FixedUpdate, moves bodies, resumes
    /// coroutines around Update, removes destroyed objects and performs any requested scene load.
    /// Scripts are reached by method name through reflection in Send, and every report gathers in
    /// Log.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string sceneToLoad;
        static long phase;

        /// <summary>Everything reported: "load X", "sound X", "log X", "url X", "error X", "quit".</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static event Action<string> Output;
        public static bool QuitRequested;
        public static string SceneName { get; private set; }
        static int frame;
        internal static double time;

        internal static void Report(string line)
        {
            Log.Add(line);
            Output?.Invoke(line);
        }

        internal static void Error(string message)
        {
            Errors.Add(message);
            Report("error " + message);
        }

        public static void Register(string scene, Action build) => builders[scene] = build;

        /// <summary>Loads a scene at once: the old scene's objects go and the builder builds the new one.</summary>
        public static void Load(string scene)
        {
            Report("load Scenes/" + scene);
            if (!builders.TryGetValue(scene, out Action build))
            {
                Error("no scene named " + scene);
                return;
            }
            foreach (Component c in components) { c.destroyed = true; c.gameObject.destroyed = true; }
            roots.Clear();
            components.Clear();
            routines.Clear();
            prefabs.Clear();
            destroyQueue.Clear();
            SceneName = scene;
            build();
            Awaken();
        }

        internal static void RequestLoad(string path) => sceneToLoad = path.StartsWith("Scenes/") ? path.Substring(7) : path;

        /// <summary>Takes an object of the scene out of it, as an asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            go.prefab = true;
            prefabs.Add(go);
            return go;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        static void Step()
        {
            frame++;
            time = frame * (double)Time.deltaTime;
            Awaken();
            foreach (MonoBehaviour b in Running())
            {
                if (b.started) continue;
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // depending on elapsed time.
            foreach (MonoBehaviour b in Running()) if (b.started) Send(b, "FixedUpdate");
            // Bodies only drift by velocity and drag here: gravity, gravityScale and constraints
            // are ignored, unlike Unity, which applies them.
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().ToList())
            {
                if (!body.gameObject.activeInHierarchy || body.isKinematic) continue;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
            }
            Resume(true);
            foreach (MonoBehaviour b in Running()) if (b.started) Send(b, "Update");
            Resume(false);

            foreach (GameObject go in destroyQueue.ToList()) Remove(go);
            destroyQueue.Clear();
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); }
            if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
        }

        static List<MonoBehaviour> Running() =>
            components.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();

        /// <summary>Awake for behaviours on active objects that have not had it.</summary>
        internal static void Awaken()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b) return;
            MethodInfo m = null;
            for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            if (m == null) return;
            try { m.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Error(b.GetType().Name + "." + message + ": " + e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs a coroutine to its next yield; it then waits for the phase its value names.</summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Error((co.owner?.GetType().Name ?? "coroutine") + ": " + e);
                more = false;
            }
            if (!more) { routines.Remove(co); return; }
            co.wait = co.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : co.routine.Current;
            co.phase = phase;
            co.frame = frame;
        }

        static void Resume(bool fixedPhase)
        {
            phase++;
            foreach (Coroutine co in routines.ToList())
            {
                if (co.phase >= phase || !routines.Contains(co)) continue;
                // Only destruction stops a coroutine here, while Unity also stops an object's
                // coroutines when the object is deactivated.
                if (!(co.owner is null) && !co.owner) { routines.Remove(co); continue; }
                if ((co.wait is WaitForFixedUpdate) != fixedPhase || !fixedPhase && co.frame == frame) continue;
                if (co.wait is double until && time < until) continue;
                (co.wait as AsyncOperation)?.Wait();
                Advance(co);
            }
        }

        /// <summary>Runs a coroutine that belongs to no object (the networking stand-in's callbacks).</summary>
        internal static void Run(IEnumerator routine) => StartCoroutine(null, routine);

        public static void Press(string key) => Input.Press(key);
        public static void Release(string key) => Input.held.Remove(key);

        /// <summary>Presses a key for one frame.</summary>
        public static void Tap(string key)
        {
            Press(key);
            Step();
            Release(key);
        }

        /// <summary>Sets an axis as a stick would; 0 leaves it to the keys.</summary>
        public static void Axis(string axis, float value) => Input.sticks[axis] = value;

        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void Click() => Input.mouseDown = true;

        /// <summary>Delivers a contact to both objects: trigger messages when either collider is a
        /// trigger, else collision messages. phase is Enter, Stay or Exit.</summary>
        public static void Touch(GameObject a, GameObject b, string phase = "Enter")
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
            foreach (var (self, other, otherCollider) in new[] { (a, b, cb), (b, a, ca) })
            {
                foreach (MonoBehaviour m in self.components.OfType<MonoBehaviour>().ToList())
                {
                    if (trigger) Send(m, "OnTrigger" + phase + "2D", otherCollider);
                    else Send(m, "OnCollision" + phase + "2D", new Collision2D(other));
                }
            }
        }

        public static void Visible(GameObject go, bool visible)
        {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                Send(m, visible ? "OnBecameVisible" : "OnBecameInvisible");
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds in every frame and in both update phases, unlike Unity, where
        /// deltaTime in Update varies from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal virtual void Wait() { }
    }
}
