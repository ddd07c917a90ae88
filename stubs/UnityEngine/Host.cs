// Stand-in for the Unity engine (written for this project, not Unity's code): the host's calls and the
// frame loop. The game runs in steps of 0.02 s of simulated time; scripts' Awake, Start, FixedUpdate,
// Update, LateUpdate, OnRenderObject, OnDestroy and OnCollisionEnter2D are called by name, as Unity
// does. What a player would see or hear is printed to Out with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Audio;

namespace UnityEngine
{
    public static class Host
    {
        internal const float Tick = 0.02f;
        public static TextWriter Out = Console.Out;

        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator it; public double at; public bool done; }
        internal class Call { public MonoBehaviour owner; public string name; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>(), destroying = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Call> calls = new List<Call>();
        internal static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        internal static double now;
        internal static string loading;
        static long steps;
        static bool building;
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), released = new HashSet<string>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers the code that builds a scene when it is loaded.</summary>
        public static void Scene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes an object out of the scene, to be copied by Instantiate.</summary>
        public static void Prefab(GameObject original) => objects.Remove(original);

        /// <summary>An animation event: at that time of the state, the method is called on the animator's object.</summary>
        public static void AnimationEvent(Animator animator, string state, float time, string method) => animator.events.Add((state, time, method));

        /// <summary>A value that the mixer exposes to GetFloat and SetFloat.</summary>
        public static void Expose(AudioMixer mixer, string name, float value) => mixer.exposed[name] = value;

        /// <summary>
        /// Starts the game afresh: reads PlayerPrefs from prefsFile, runs the game's
        /// RuntimeInitializeOnLoadMethod methods, then loads the first scene.
        /// </summary>
        public static void Launch(Assembly game, string firstScene, string prefsFile)
        {
            steps = 0;
            now = 0;
            foreach (var keys in new[] { held, pressed, released, down, up }) keys.Clear();
            PlayerPrefs.Open(prefsFile);
            foreach (var m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
            Load(firstScene);
        }

        /// <summary>Runs the game for that much game time.</summary>
        public static void Run(float seconds)
        {
            for (var n = (int)Math.Round(seconds / Tick); n > 0; n--) Frame();
        }

        /// <summary>The key is down from the next step on.</summary>
        public static void Press(string key) => pressed.Add(key);
        public static void Release(string key) => released.Add(key);

        internal static void Print(string what)
        {
            if (!building) Out.WriteLine(now.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + "  " + what);
        }

        static void Frame()
        {
            now = ++steps * (double)Tick;
            down.Clear();
            up.Clear();
            foreach (var k in pressed) if (held.Add(k)) down.Add(k);
            foreach (var k in released) if (held.Remove(k)) up.Add(k);
            pressed.Clear();
            released.Clear();

            Wake();
            Each("Start");
            Each("FixedUpdate");
            Collide();
            Each("Update");
            foreach (var a in Active().OfType<Animator>().ToList()) a.Advance();
            foreach (var c in calls.Where(c => c.at <= now + 1e-6).OrderBy(c => c.at).ToList())
            {
                calls.Remove(c);
                Send(c.owner, c.name);
            }
            foreach (var r in routines.ToList()) if (!r.done && r.at <= now + 1e-6) Next(r);
            routines.RemoveAll(r => r.done);
            Each("LateUpdate");
            Each("OnRenderObject");

            foreach (var o in destroying.ToList())
                if (objects.Remove(o))
                {
                    Print("remove " + o.name);
                    Gone(o);
                }
            destroying.Clear();
            if (loading != null) Load(loading);
        }

        static IEnumerable<Component> Active() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

        /// <summary>Start runs once, before the script's first other call.</summary>
        static void Each(string method)
        {
            foreach (var b in Active().OfType<MonoBehaviour>().ToList())
                if (b.gameObject.activeInHierarchy && b.enabled && !b.destroyed && b.started != (method == "Start"))
                {
                    b.started = true;
                    Send(b, method);
                }
        }

        /// <summary>Awake runs once, when the script's object is first active.</summary>
        internal static void Wake()
        {
            foreach (var b in Active().OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static object Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void SendAll(GameObject o, string method, params object[] args)
        {
            foreach (var b in o.GetComponents<MonoBehaviour>()) Send(b, method, args);
        }

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds resumes it that much later.</summary>
        internal static void Next(Routine r)
        {
            if (r.it.MoveNext()) r.at = now + ((r.it.Current as WaitForSeconds)?.seconds ?? 0);
            else r.done = true;
        }

        /// <summary>
        /// Boxes of active objects that start to overlap, where at least one object has a Rigidbody2D,
        /// call OnCollisionEnter2D on both, the one without a Rigidbody2D first.
        /// </summary>
        static void Collide()
        {
            var boxes = Active().OfType<BoxCollider2D>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || !a.Overlaps(b)) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (a.GetComponent<Rigidbody2D>() != null) (a, b) = (b, a);
                    Print($"collision {a.gameObject.name} with {b.gameObject.name}");
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            contacts = touching;
        }

        static void Gone(GameObject o)
        {
            foreach (var c in o.components)
            {
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
            }
            o.destroyed = true;
            routines.ForEach(r => r.done |= ReferenceEquals(r.owner.gameObject, o));
            calls.RemoveAll(c => ReferenceEquals(c.owner.gameObject, o));
        }

        /// <summary>
        /// Destroys the scene's objects and builds the named one; an AudioSource with a clip plays it.
        /// </summary>
        static void Load(string name)
        {
            foreach (var o in objects) Gone(o);
            objects.Clear();
            routines.Clear();
            calls.Clear();
            contacts.Clear();
            destroying.Clear();
            loading = null;
            Print("scene " + name);
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            Wake();
            foreach (var s in Active().OfType<AudioSource>().ToList()) if (s.clip) s.Play();
        }
    }
}
