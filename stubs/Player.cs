// Stand-in for the Unity player, the host-facing part of the engine: it holds the registered scenes,
// loads one, and runs the scripts of its active objects frame by frame, as the engine's lifecycle does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Each scene's builder makes its objects and wires their fields, as the editor would.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static string next;
        internal static readonly List<Routine> routines = new List<Routine>();
        static bool building;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float at;
        }

        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            next = null;
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Enable(o);
            }
        }

        /// <summary>Awake once, then OnEnable, for the scripts of an object that became active and its children.</summary>
        internal static void Enable(GameObject o)
        {
            if (building || !o.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awake)
                {
                    b.awake = true;
                    Send(b, "Awake");
                }
                Send(b, "OnEnable");
            }
            for (int i = 0; i < o.transform.childCount; i++)
            {
                Enable(o.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>Start before a script's first update, physics unless paused, updates, coroutines, then any scene load.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Physics.Simulate();
            }
            SendAll("Update");
            Time.time += Time.deltaTime;
            foreach (Routine r in routines.ToArray())
            {
                if (Time.time >= r.at && routines.Contains(r))
                {
                    Resume(r);
                }
            }
            Input.key = null;
            Input.mouseUp = false;
            if (next != null)
            {
                Load(next);
            }
        }

        public static void Press(KeyCode key)
        {
            Input.key = key;
            Frame();
        }

        /// <summary>Releases the mouse over a point for one frame.</summary>
        public static void Touch(Vector3 point)
        {
            Input.mousePosition = point;
            Input.mouseUp = true;
            Frame();
        }

        public static List<T> All<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>Calls a script's method by name; what it throws is printed and the frame goes on.</summary>
        public static void Send(MonoBehaviour b, string method, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(method, AnyMethod)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void Send(GameObject o, string method, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(b, method, args);
            }
        }

        static void SendAll(string method)
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Send(b, method);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Routine r = new Routine { owner = owner, routine = routine, method = method };
            routines.Add(r);
            Resume(r);
        }

        /// <summary>Runs a coroutine to its next yield; a WaitForSeconds puts it off by that much scaled time.</summary>
        static void Resume(Routine r)
        {
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
            }
            else
            {
                r.at = Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0);
            }
        }
    }
}
