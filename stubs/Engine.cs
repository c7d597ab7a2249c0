// Stand-in for the game engine's (UnityEngine's) runtime: the frame loop a host calls, time, input,
// saved ints, level loading, contacts and rays between sphere colliders, and a screen that is
// standard output. No renderer, no video or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side: it registers how to build each scene and calls Frame once a frame.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int nextLevel = -1;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, float due, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;
        static bool mouseWasHeld;

        internal static IEnumerable<GameObject> Live => objects.Where(o => o.live);

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            scenes.Clear();
            started.Clear();
            coroutines.Clear();
            touching.Clear();
            nextLevel = -1;
            Application.loadedLevel = 0;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Input.mousePosition = default;
            Input.mouseHeld = mouseWasHeld = false;
            Input.buttonsHeld.Clear();
            Input.keysDown.Clear();
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Send("Start");
            // As in the engine, no physics step runs while time stands still.
            if (Time.deltaTime > 0)
            {
                // FixedUpdate and the body step run exactly once a frame here, with that frame's
                // scaled deltaTime, unlike Unity, which runs them at a fixed timestep, zero or
                // more times per frame.
                Send("FixedUpdate");
                Step();
            }
            if (Input.mouseHeld && !mouseWasHeld && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit, float.PositiveInfinity, ~0))
                Send(hit.collider.gameObject, "OnMouseDown");
            mouseWasHeld = Input.mouseHeld;
            Send("Update");
            var waiting = coroutines;
            coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
            foreach (var c in waiting.Where(c => c.owner.gameObject.live))
                if (c.frame < frame && c.due <= Time.time)
                    Resume(c.owner, c.routine);
                else
                    coroutines.Add(c);
            Send("OnGUI");
            Input.keysDown.Clear();
            doomed.ForEach(o => o.destroyed = true);
            doomed.Clear();
            if (nextLevel >= 0)
            {
                objects.ForEach(o => o.destroyed = true);
                coroutines.Clear();
                Application.loadedLevel = nextLevel;
                nextLevel = -1;
                scenes[Application.loadedLevel]();
            }
            objects.RemoveAll(o => o.destroyed);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        internal static IEnumerable<Collider> Colliders() => Live.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

        static void Send(string message, params object[] args)
        {
            foreach (var obj in Live.ToList())
                Send(obj, message, args);
        }

        // Each script gets Start once, before its first other call.
        static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (var script in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (!obj.live)
                    return;
                if (started.Add(script))
                    Call(script, "Start");
                if (message != "Start")
                    Call(script, message, args);
            }
        }

        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Moves the bodies, then tells both sides of each pair of colliders that has come to touch.
        static void Step()
        {
            foreach (var body in Live.SelectMany(o => o.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
            {
                var force = body.constantForce;
                if (force != null)
                    body.velocity += force.force * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two enabled colliders within 1 unit get OnCollisionEnter here, with or
                    // without a Rigidbody, unlike Unity, which sends it only when one of the pair
                    // has a non-kinematic Rigidbody.
                    if (Vector3.Distance(a.transform.position, b.transform.position) > 2 * Collider.radius)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    var point = (a.transform.position + b.transform.position) * 0.5f;
                    Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject, point, (a.transform.position - b.transform.position).normalized));
                    Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject, point, (b.transform.position - a.transform.position).normalized));
                }
            touching = now;
        }
    }

    public static class Physics
    {
        // The nearest enabled collider in the mask whose sphere the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var collider in Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var toCentre = collider.transform.position - ray.origin;
                var along = Vector3.Dot(toCentre, ray.direction);
                var inside = Collider.radius * Collider.radius - (toCentre.sqrMagnitude - along * along);
                if (inside < 0)
                    continue;
                var distance = along - (float)Math.Sqrt(inside);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // The host sets the state for each frame; keys pressed count for one frame.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool mouseHeld;
        public static readonly HashSet<string> buttonsHeld = new HashSet<string>();
        public static readonly HashSet<string> keysDown = new HashSet<string>();

        /// <summary>
        /// Any button but 0 reads as up here, unlike Unity, which also reports 1 and 2, the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetButton(string buttonName) => buttonsHeld.Contains(buttonName);
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    // A load takes effect at the end of the frame: the scene's objects go, the registered one is built.
    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Engine.nextLevel = index;
    }

    public static class GUILayout
    {
        public static void Label(string text) => Console.WriteLine(text);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput,
    }

    // No video device: reports the movie it was asked to play.
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) =>
            Console.WriteLine($"movie: {path} on {bgColor}, {controlMode}");
    }
}
