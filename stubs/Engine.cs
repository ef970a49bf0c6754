// Stand-in for the Unity player: the one world of the process, with its scenes, prefabs and frame
// loop. The host (the example and the tests) registers the scenes and prefabs, loads a scene,
// queues input and runs frames; all else happens as Unity does it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> Doomed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods =
            new Dictionary<(Type, string), MethodInfo>();

        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        private static readonly Queue<Touch[]> Touches = new Queue<Touch[]>();
        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        private static bool _building;
        private static int _frame;
        private static double _time;
        internal static string NextScene;

        public static string Scene { get; private set; }

        /// <summary>
        /// The objects of the world that are active, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Active => Objects.Where(o => o.activeInHierarchy);

        public static void AddScene(string name, Action build)
        {
            Scenes[name] = build;
        }

        /// <summary>
        /// What the build makes is kept out of the world: a prefab is only copied by Instantiate.
        /// </summary>
        public static void AddPrefab(string path, Func<GameObject> build)
        {
            var first = Objects.Count;
            _building = true;
            Prefabs[path] = build();
            _building = false;
            Objects.RemoveRange(first, Objects.Count - first);
        }

        public static void Load(string scene)
        {
            NextScene = scene;
            LoadNext();
        }

        /// <summary>
        /// The key is released on the next frame.
        /// </summary>
        public static void KeyUp(KeyCode key)
        {
            Keys.Add(key);
        }

        /// <summary>
        /// A touch that begins on the next frame and ends on the one after.
        /// </summary>
        public static void Swipe(Vector2 from, Vector2 to)
        {
            Touches.Enqueue(new[] {new Touch {phase = TouchPhase.Began, position = from}});
            Touches.Enqueue(new[] {new Touch {phase = TouchPhase.Ended, position = to}});
        }

        public static void Run(float seconds, float frame = 0.02f)
        {
            for (var n = (int) Math.Round(seconds / frame); n > 0; n--)
                Step(frame);
        }

        private static void Step(float frame)
        {
            _frame++;
            Time.deltaTime = frame * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            _time += Time.deltaTime;
            Input.released = new HashSet<KeyCode>(Keys);
            Keys.Clear();
            Input.touches = Touches.Count > 0 ? Touches.Dequeue() : new Touch[0];

            Each("Start");
            Each("Update");
            foreach (var coroutine in Coroutines.ToArray())
                if (!coroutine.owner)
                    Coroutines.Remove(coroutine);
                else if (_frame >= coroutine.frame && _time >= coroutine.time - 1e-6)
                    Advance(coroutine);
            Each("LateUpdate");
            Contacts();
            foreach (var gameObject in Doomed.ToArray())
                DestroyNow(gameObject);
            Doomed.Clear();
            if (NextScene != null)
                LoadNext();
        }

        /// <summary>
        /// Start runs once, just before the script's first Update.
        /// </summary>
        private static void Each(string message)
        {
            foreach (var script in Active.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
            {
                if (!script || !script.awoken || !script.enabled || !script.gameObject.activeInHierarchy)
                    continue;
                if (message == "Start" ? script.started : !script.started)
                    continue;
                script.started = true;
                Send(script, message);
            }
        }

        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!Methods.TryGetValue(key, out var method))
                Methods[key] = method = key.Item1.GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Awake, once, for the scripts of an active object of the world and of its children; not
        /// while a scene or a prefab is being built.
        /// </summary>
        internal static void Awaken(GameObject gameObject)
        {
            if (_building || !gameObject.activeInHierarchy)
                return;
            foreach (var script in gameObject.GetComponents<MonoBehaviour>())
                if (!script.awoken && gameObject)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }

            foreach (var child in gameObject.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs the routine to its next yield: WaitForSeconds waits scaled time, anything else a
        /// frame.
        /// </summary>
        private static void Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                Coroutines.Remove(coroutine);
                return;
            }

            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.time = wait == null ? 0 : _time + wait.seconds;
            coroutine.frame = _frame + 1;
        }

        /// <summary>
        /// Each pair of active, enabled colliders of which one has a Rigidbody2D; a pair that starts
        /// to overlap sends both sides OnTriggerEnter2D if either is a trigger, else
        /// OnCollisionEnter2D.
        /// </summary>
        private static void Contacts()
        {
            var colliders = Active.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
            var bodies = colliders.Select(c => (bool) c.GetComponent<Rigidbody2D>()).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            // Each pair once, from a side with a body, and always in the same order.
            for (var i = 0; i < colliders.Length; i++)
            for (var j = 0; j < colliders.Length && bodies[i]; j++)
            {
                if (j == i || bodies[j] && j < i)
                    continue;
                var a = colliders[Math.Min(i, j)];
                var b = colliders[Math.Max(i, j)];
                var dx = a.transform.position.x - b.transform.position.x;
                var dy = a.transform.position.y - b.transform.position.y;
                if (dx * dx + dy * dy >= (a.radius + b.radius) * (a.radius + b.radius))
                    continue;
                touching.Add((a, b));
                if (!_touching.Contains((a, b)))
                    entered.Add((a, b));
            }

            _touching = touching;
            foreach (var (a, b) in entered)
                if (a.isTrigger || b.isTrigger)
                {
                    Message(a.gameObject, "OnTriggerEnter2D", b);
                    Message(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Message(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Message(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
        }

        private static void Message(GameObject gameObject, string message, object arg)
        {
            foreach (var script in gameObject.GetComponents<MonoBehaviour>())
                if (script.awoken)
                    Send(script, message, arg);
        }

        /// <summary>
        /// OnDestroy for the awakened scripts, then the object and its children leave the world.
        /// </summary>
        internal static void DestroyNow(GameObject gameObject)
        {
            if (!gameObject)
                return;
            foreach (var script in gameObject.GetComponents<MonoBehaviour>())
                if (script.awoken)
                    Send(script, "OnDestroy");
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            Objects.Remove(gameObject);
            gameObject.transform.SetParent(null);
            foreach (var child in gameObject.transform.children.ToArray())
                DestroyNow(child.gameObject);
        }

        /// <summary>
        /// Every object of the current scene but the DontDestroyOnLoad ones is destroyed, then the
        /// next scene is built whole and awakened in creation order.
        /// </summary>
        private static void LoadNext()
        {
            Scene = NextScene;
            NextScene = null;
            foreach (var gameObject in Objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                DestroyNow(gameObject);
            _touching.Clear();
            Time.timeSinceLevelLoad = 0;
            _building = true;
            Scenes[Scene]();
            _building = false;
            foreach (var gameObject in Objects.ToArray())
                if (gameObject)
                    Awaken(gameObject);
        }
    }
}
