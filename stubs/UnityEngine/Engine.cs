// A plain stand-in for the Unity engine, not the engine: scenes by name and the call that plays
// a frame, which the host (example/) makes in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The host's scene builders by name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        /// <summary>Why the run ended ("quit" or "pause"); null while it runs.</summary>
        public static string stop;

        /// <summary>Drops the loaded scene's objects and builds the named one.</summary>
        internal static void Load(string name)
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            scene = name;
            scenes[name]();
        }

        /// <summary>Plays one frame with these keys held.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Time.time += Time.deltaTime;
            // Awake here waits for the next frame and runs for every behaviour on an active
            // object, enabled or not; Unity calls it when the object is loaded or instantiated
            // active, before that call returns.
            Each("Awake", b => !b.awoken && (b.awoken = true));
            Each("Start", b => b.enabled && !b.started && (b.started = true));
            Each("Update", b => b.enabled);
            Touch();
            foreach (var due in routines.Where(r => r.due <= Time.time).ToList())
            {
                routines.Remove(due);
                // Only a destroyed owner stops a routine here; Unity also stops a behaviour's
                // coroutines when its object is deactivated.
                if (due.owner) { Resume(due.owner, due.routine); }
            }
            foreach (GameObject o in doomed) { Drop(o); }
            doomed.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        static void Each(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (MonoBehaviour b in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
            {
                if (b.gameObject.activeInHierarchy && due(b)) { Send(b, message); }
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Sends OnTriggerEnter2D for boxes that began to overlap where one side has a body.</summary>
        static void Touch()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Unity sends OnTriggerEnter2D only when one of the two colliders is a
                    // trigger; here every overlapping pair with a body counts.
                    if ((Body(a) ?? Body(b)) == null || Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y) { continue; }
                    now.Add((a, b));
                    if (touching.Contains((a, b))) { continue; }
                    Tell(a, b);
                    Tell(b, a);
                }
            }
            touching = now;
        }

        /// <summary>The object with the Rigidbody2D on the collider's object or a parent.</summary>
        static GameObject Body(Collider2D collider)
        {
            for (Transform t = collider.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody2D>() != null) { return t.gameObject; }
            }
            return null;
        }

        static void Tell(Collider2D to, Collider2D other)
        {
            foreach (GameObject o in new[] { to.gameObject, Body(to) }.Distinct().Where(o => o != null))
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) { Send(b, "OnTriggerEnter2D", other); }
            }
        }

        static void Drop(GameObject o)
        {
            foreach (Transform child in o.transform.children.ToList()) { Drop(child.gameObject); }
            o.transform.parent = null;
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }
    }
}
