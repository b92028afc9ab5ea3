// Stand-in for the Unity engine's player loop and scenes (not Unity's code); the host builds and runs them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame is exactly one fixed step, so FixedUpdate runs once per Frame; Unity runs it
        /// zero or more times per rendered frame.
        /// </summary>
        public const float step = 0.02f;
        internal static double time;
        public static System.Action<int> buildScene;
        public static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static int loading = -1;

        // takes an original that Instantiate copies out of the scene
        public static void MakePrefab(GameObject original) => roots.Remove(original);

        public static void Open(int index)
        {
            foreach (GameObject root in roots.ToArray())
            {
                Kill(root.transform);
            }
            roots.Clear();
            invokes.Clear();
            destroying.Clear();
            buildScene(index);
        }

        /// <summary>
        /// Only Start, FixedUpdate, Update, OnCollisionEnter and invoked methods are called; Unity
        /// also sends Awake, OnEnable and LateUpdate, which never run here.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Live<MonoBehaviour>().ForEach(behaviour => Send(behaviour, "FixedUpdate"));
            Physics.Simulate();
            Live<MonoBehaviour>().ForEach(behaviour => Send(behaviour, "Update"));
            foreach (var call in invokes.Where(call => call.due <= time + 1E-06).ToList())
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            foreach (GameObject dead in destroying.OfType<GameObject>().Where(obj => obj).ToList())
            {
                if (dead.transform.parent != null)
                {
                    dead.transform.parent.children.Remove(dead.transform);
                }
                roots.Remove(dead);
                Kill(dead.transform);
            }
            destroying.Clear();
            time += step;
            if (loading >= 0)
            {
                int index = loading;
                loading = -1;
                Open(index);
            }
        }

        static void Kill(Transform transform)
        {
            transform.gameObject.destroyed = true;
            transform.children.ForEach(Kill);
        }

        // the components of live, active objects in the scene
        internal static List<T> Live<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root.transform, found);
            }
            return found;
        }

        static void Collect<T>(Transform transform, List<T> found)
        {
            if (transform.gameObject.activeSelf && transform)
            {
                found.AddRange(transform.gameObject.components.OfType<T>());
                transform.children.ForEach(child => Collect(child, found));
            }
        }

        internal static void Send(MonoBehaviour target, string method, Collision collision = null)
        {
            MethodInfo message = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (message != null && target && target.gameObject.activeInHierarchy)
            {
                message.Invoke(target, message.GetParameters().Length == 0 ? null : new object[] { collision });
            }
        }

        internal static void Send(GameObject target, Collision collision)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, "OnCollisionEnter", collision);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;
    }
}
