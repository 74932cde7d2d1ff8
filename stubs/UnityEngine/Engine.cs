// Stand-in for the Unity engine (not the engine itself): what the engine does for the host, the
// scene's objects, the frame and scene loading. The host registers the scene builders, sets the
// input and runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static string sceneToLoad;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The builder of each scene, by the name that the scripts load it by.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static string sceneName { get; private set; }

        /// <summary>
        /// The objects of the scene, in the order they were made; prefabs are not among them.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        /// <summary>
        /// Takes an object out of the scene to serve as a prefab: not woken, updated or hit.
        /// </summary>
        public static GameObject Prefab(GameObject obj)
        {
            objects.Remove(obj);
            return obj;
        }

        /// <summary>
        /// Every object of the last run goes, and the scene is built anew.
        /// </summary>
        public static void StartAfresh(string scene)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            Physics.Clear();
            Input.Clear();
            Application.quitRequested = false;
            sceneToLoad = null;
            Build(scene);
        }

        public static void Frame()
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour b in Behaviours(o))
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                }
            }
            ForLive(b => { if (!b.started) { b.started = true; Send(b, "Start"); } });
            ForLive(b => { if (b.started) Send(b, "FixedUpdate"); });
            Physics.Step();
            Camera camera = Camera.main;
            RaycastHit hit;
            if (camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 100f))
            {
                SendAll(hit.collider.gameObject, "OnMouseOver");
            }
            ForLive(b => { if (b.started) Send(b, "Update"); });
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null)
                {
                    coroutines.Remove(c);
                }
                else if (coroutines.Contains(c) && c.owner.gameObject.activeInHierarchy && frame >= c.resumeFrame)
                {
                    c.Step();
                }
            }
            foreach (GameObject o in toDestroy)
            {
                Remove(o);
            }
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                foreach (GameObject o in objects.ToArray())
                {
                    Remove(o);
                }
                string scene = sceneToLoad;
                sceneToLoad = null;
                Build(scene);
            }
            Input.ClearEdges();
            frame++;
        }

        internal static List<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject o in objects)
            {
                Collider c = o.GetComponent<Collider>();
                if (c != null && o.activeInHierarchy)
                {
                    colliders.Add(c);
                }
            }
            return colliders;
        }

        /// <summary>
        /// Calls the message on each behaviour of the object that has it, as the engine does.
        /// </summary>
        internal static void SendAll(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours(o))
            {
                Send(b, message, args);
            }
        }

        private static void Build(string scene)
        {
            sceneName = scene;
            scenes[scene]();
        }

        private static void ForLive(Action<MonoBehaviour> call)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour b in Behaviours(o))
                {
                    if (o.activeInHierarchy && !o.destroyed)
                    {
                        call(b);
                    }
                }
            }
        }

        private static List<MonoBehaviour> Behaviours(GameObject o)
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Component c in o.components)
            {
                if (c is MonoBehaviour b)
                {
                    behaviours.Add(b);
                }
            }
            return behaviours;
        }

        /// <summary>
        /// An exception is logged and the frame goes on, as in the engine.
        /// </summary>
        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            (Type, string) key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        private static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            for (int i = 0; i < o.transform.childCount; i++)
            {
                Remove(o.transform.GetChild(i).gameObject);
            }
        }
    }
}
