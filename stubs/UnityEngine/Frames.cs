// Stand-in for the Unity engine's frame loop, which can't be had here: not part of Unity's API.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene's frames, sixty to a second of scaled time, as the Unity player would.
    /// </summary>
    public static class Frames
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// One frame: Awake and OnEnable, Start, the trigger messages, Update, then the coroutines
        /// that are due.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            foreach (Behaviour behaviour in Active<Behaviour>().Where(b => !b.awake))
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
                Send(behaviour, "OnEnable");
            }
            foreach (Behaviour behaviour in Active<Behaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            List<Collider> colliders = Active<Collider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    bool overlap = (a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius;
                    if (overlap ? touching.Add((a, b)) : touching.Remove((a, b)))
                    {
                        string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        a.gameObject.components.OfType<Behaviour>().ToList().ForEach(c => Send(c, message, b));
                        b.gameObject.components.OfType<Behaviour>().ToList().ForEach(c => Send(c, message, a));
                    }
                }
            }
            foreach (Behaviour behaviour in Active<Behaviour>())
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.frame != Time.frameCount && !coroutine.Tick())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds * 60); i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Empties the scene and resets the clock for the next one.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Time.frameCount = 0;
        }

        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>());
        }

        /// <summary>
        /// Calls the message method by name, private ones included, where the behaviour has one.
        /// </summary>
        internal static void Send(Behaviour target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
