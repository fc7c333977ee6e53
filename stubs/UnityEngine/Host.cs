// Stand-in for the Unity engine's player loop: the one small entry through which the program that
// plays the engine's part loads a scene, runs a frame of dt seconds, and sets the touch or key of
// the coming frames. Sounds, URLs and log lines are written to Out.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        internal class Repeat
        {
            public MonoBehaviour target;
            public string method;
            public float next, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static bool loading;
        static bool held, wasHeld;
        static Vector2 touchPoint, lastPoint;
        static readonly List<KeyCode> keys = new List<KeyCode>();

        public static TextWriter Out = Console.Out;

        /// <summary>
        /// Set by Application.Quit; the host's loop ends on it.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Clears the world: every object is gone, prefs, time and input start afresh.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            behaviours.Clear();
            pending.Clear();
            repeats.Clear();
            keys.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0;
            held = wasHeld = quit = false;
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// Builds a scene as the engine loads one: every Awake runs after all objects are wired.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.gameObject.activeInHierarchy) b.Wake();
            }
        }

        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b) b.Wake();
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        public static void Touch(Vector2 screenPoint)
        {
            held = true;
            touchPoint = screenPoint;
        }

        public static void Release()
        {
            held = false;
        }

        public static void Key(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            TouchPhase phase = !held ? TouchPhase.Ended : !wasHeld ? TouchPhase.Began : touchPoint == lastPoint ? TouchPhase.Stationary : TouchPhase.Moved;
            Input.touches = held || wasHeld ? new[] { new Touch { position = held ? touchPoint : lastPoint, phase = phase } } : new Touch[0];
            Input.keys = keys.ToArray();
            keys.Clear();
            if (held) lastPoint = touchPoint;
            wasHeld = held;

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b == null || !b.awoken || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
                b.Call("Update");
            }
            foreach (Repeat r in repeats.ToArray())
            {
                if (r.target == null)
                {
                    repeats.Remove(r);
                }
                else if (Time.time >= r.next)
                {
                    r.next += r.rate;
                    r.target.Call(r.method);
                }
            }
            foreach (Object o in pending.ToArray())
            {
                if (o is GameObject g) DestroyNow(g);
            }
            pending.Clear();
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(GameObject g)
        {
            g.transform.SetParent(null);
            Mark(g);
        }

        static void Mark(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) Mark(child.gameObject);
        }
    }
}
