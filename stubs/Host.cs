// A plain stand-in for the game engine's player loop, written from the scripts' calls only: the
// host (the example program or a test) registers levels, makes prefabs and runs frames here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double at;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(ColliderBox, ColliderBox)> contacts = new HashSet<(ColliderBox, ColliderBox)>();
        internal static double now, levelStart;
        internal static bool building;
        internal static int? pendingLevel, streamingLevel;

        /// <summary>Set by Application.Quit; the host reads it.</summary>
        public static bool QuitCalled;

        /// <summary>The active objects of the scene; prefabs are never among them.</summary>
        public static IEnumerable<GameObject> Objects => scene.Where(g => g.active).ToList();

        public static void Register(int level, Action build) => levels[level] = build;
        internal static bool HasLevel(int level) => levels.ContainsKey(level);

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in go.Hierarchy()) scene.Remove(g);
            return go;
        }

        public static void Load(int level)
        {
            var build = levels[level];
            pendingLevel = null;
            foreach (var go in scene) go.destroyed = true;
            scene.Clear();
            timers.Clear();
            doomed.Clear();
            contacts.Clear();
            levelStart = now;
            building = true;
            build();
            building = false;
            foreach (var c in scene.SelectMany(g => g.components).ToList()) Call(c, "Awake");
        }

        /// <summary>Runs one frame with that frame's touches, key and mouse click (a screen point).</summary>
        public static void Frame(Touch[] touches = null, KeyCode? key = null, Vector2? click = null)
        {
            // A level that LoadLevelAsync began in an earlier frame is ready at the end of this one.
            var streamed = streamingLevel;
            streamingLevel = null;
            Input.touches = touches ?? new Touch[0];
            Input.key = key;
            // Each frame lasts a fixed timeScale / 60 seconds here; Unity's deltaTime is the
            // measured length of the last frame, scaled.
            Time.deltaTime = Time.timeScale / 60f;
            now += Time.deltaTime;
            foreach (var c in Behaviours())
                if (!c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            // Physics steps once per frame here, and FixedUpdate is never sent; Unity steps
            // physics on a fixed timestep and sends FixedUpdate.
            Physics();
            if (click is Vector2 point && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(point)) is Collider2D hit)
                Send(hit.gameObject, "OnMouseDown");
            Each("Update");
            foreach (var t in timers.ToList())
            {
                if (t.owner && t.at > now + 1e-6) continue;
                timers.Remove(t);
                if (!t.owner) continue;
                if (t.method != null) Call(t.owner, t.method);
                else Step(t);
            }
            Each("LateUpdate");
            foreach (var d in doomed.ToList())
                if (d.at <= now + 1e-6)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            if ((pendingLevel ?? streamed) is int level) Load(level);
        }

        /// <summary>Sends a message, such as an animation event, to every script on the object.</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var c in go.components.ToList()) Call(c, message, args);
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // A per-frame message, to the scripts that have started.
        static void Each(string message)
        {
            foreach (var c in Behaviours()) if (c.started) Call(c, message);
        }

        internal static void Call(Component c, string name, params object[] args)
        {
            // Awake goes through even for inactive objects here; Unity holds Awake back until the
            // object first becomes active.
            if (!c || !c.gameObject.active && name != "Awake") return;
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null) return;
            try
            {
                if (method.Invoke(c, args) is IEnumerator routine) Step(new Timer { owner = (MonoBehaviour)c, routine = routine });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("exception in " + c.name + "." + name + ": " + e.InnerException);
            }
        }

        // Runs a coroutine to its next yield and schedules the one after.
        internal static void Step(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.Log("exception in " + t.owner.name + ": " + e);
                return;
            }
            // Any yield other than WaitForSeconds is due at once, so a coroutine started before
            // the timer pass resumes in the same frame; in Unity, yielding null resumes in the
            // next frame.
            t.at = now + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            timers.Add(t);
        }

        internal static void DestroyLater(Object obj, float t) => doomed.Add((obj, now + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj is Component part && !(part is Transform))
            {
                part.destroyed = true;
                part.gameObject.components.Remove(part);
                return;
            }
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.parentTransform?.children.Remove(go.transform);
            foreach (var g in go.Hierarchy().ToList())
            {
                g.destroyed = true;
                scene.Remove(g);
            }
        }

        // Bodies fall and move; boxes that start to overlap send their messages once.
        static void Physics()
        {
            var live = Objects;
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            var boxes = live.SelectMany(g => g.components.OfType<ColliderBox>()).ToList();
            var touching = new HashSet<(ColliderBox, ColliderBox)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    ColliderBox a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || a is Collider != b is Collider || !a.Overlaps(b)) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Messages go out for any overlapping pair, with no Rigidbody2D needed and no
                    // pushing apart; Unity needs a rigidbody on one side and keeps solid bodies
                    // from passing through each other.
                    if (a is Collider) Both(a, b, "OnTriggerEnter", x => x);
                    else if (a.isTrigger || b.isTrigger) Both(a, b, "OnTriggerEnter2D", x => x);
                    else Both(a, b, "OnCollisionEnter2D", x => new Collision2D { gameObject = x.gameObject });
                }
            contacts = touching;
        }

        static void Both(ColliderBox a, ColliderBox b, string message, Func<ColliderBox, object> about)
        {
            Send(a.gameObject, message, about(b));
            Send(b.gameObject, message, about(a));
        }
    }
}
