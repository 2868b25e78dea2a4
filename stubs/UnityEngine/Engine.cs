// Stand-in for the Unity engine, which can't be had here: not Unity. Only the members that the
// game's scripts, the example and the tests use, each doing its work in the plainest form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// The first such component on an active object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Frames.Active<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Frames.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Turning an inactive object on sends OnEnable to its behaviours that are already awake.
        /// </summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, turning an object off sends no OnDisable, and turning on one whose
            // behaviours never woke leaves their Awake to the next Frames.Step instead of running
            // it at once.
            bool enabling = value && !active;
            active = value;
            if (enabling)
            {
                foreach (Behaviour behaviour in components.OfType<Behaviour>().Where(b => b.awake))
                {
                    Frames.Send(behaviour, "OnEnable");
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake at once on a component added to an active object; here it waits for
            // the next Frames.Step.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object's own components first, then its children's, depth-first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included; Unity's overload without includeInactive skips them.
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array here, where Unity throws.
            return Frames.objects.Where(o => o.active && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool awake;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop runs the rest.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.MoveNext())
            {
                Frames.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            Frames.coroutines.Remove(coroutine);
        }
    }

    public class Coroutine
    {
        private IEnumerator routine;
        private float wait;
        // A routine started during a frame's Update begins counting down in the next frame.
        internal int frame = Time.frameCount;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool MoveNext()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds waitFor = routine.Current as WaitForSeconds;
            wait = waitFor == null ? 0 : waitFor.seconds;
            return true;
        }

        /// <summary>
        /// Counts down one frame's scaled time and runs on once the wait is over.
        /// </summary>
        internal bool Tick()
        {
            wait -= Time.deltaTime;
            return wait > 0.0001f || MoveNext();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(sqrMagnitude); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// From min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class RenderSettings
    {
        public static float fogStartDistance;
        public static float fogEndDistance;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// The stand-in's speaker: each sound is one printed line naming the object and the clip.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // volumeScale is ignored.
            Console.WriteLine("[sound] " + name + " plays " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        private string playing;

        /// <summary>
        /// Any name plays and true is returned; Unity returns false for a name with no clip.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string animation)
        {
            return playing == animation;
        }

        public void Stop()
        {
            playing = null;
        }
    }

    /// <summary>
    /// A sphere around its object's position.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider is abstract and has no radius, which SphereCollider holds; here every
        /// collider is an addable sphere.
        /// </summary>
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Every collider on an active object that the segment passes through, triggers included,
        /// but none that holds the origin.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 unit = direction * (1 / direction.magnitude);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Frames.Active<Collider>())
            {
                Vector3 toCenter = collider.transform.position - origin;
                float along = Math.Clamp(toCenter.x * unit.x + toCenter.y * unit.y + toCenter.z * unit.z, 0, maxDistance);
                float radius2 = collider.radius * collider.radius;
                if (toCenter.sqrMagnitude > radius2 && (toCenter - unit * along).sqrMagnitude <= radius2)
                {
                    hits.Add(new RaycastHit { collider = collider });
                }
            }
            return hits.ToArray();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight toward the destination at speed, unless stopped.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        private Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        private void Update()
        {
            if (isStopped || destination == null)
            {
                return;
            }
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            // A straight line at constant speed, with no path over a NavMesh, no acceleration and
            // no stopping distance, unlike Unity's agent.
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way * (step / way.magnitude);
        }
    }
}
