// Stands in for the Unity engine: the player loop that the engine runs, driven by the start and
// the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host side of the stand-in: registers scene builders, loads scenes, runs frames of 0.02 s,
    /// holds keys, clicks buttons and keeps what OnGUI drew.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// A coroutine, or with a MethodName a pending Invoke, due in the given frame.
        /// </summary>
        internal class Coroutine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public string MethodName;
            public int Frame;
        }

        internal static int frame, loadFrame;
        internal static string levelToLoad, click;
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<Object, int>> destroys = new List<Tuple<Object, int>>();
        internal static readonly List<Coroutine> invokes = new List<Coroutine>(), coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

        /// <summary>
        /// The labels and buttons that OnGUI drew in the last frame.
        /// </summary>
        public static readonly List<string> Drawn = new List<string>();

        public static string Scene { get; private set; }
        public static bool Quit { get; internal set; }

        public static List<GameObject> Objects { get { return objects.Where(obj => obj.Alive).ToList(); } }

        public static void Register(string scene, Action builder)
        {
            builders[scene] = builder;
        }

        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>
        /// Drops every object, key, call and timer, then loads the scene.
        /// </summary>
        public static void Start(string scene)
        {
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            Held.Clear();
            heldBefore.Clear();
            Drawn.Clear();
            frame = 0;
            levelToLoad = click = null;
            Quit = false;
            Load(scene);
        }

        /// <summary>
        /// The button showing text is clicked in the next frame.
        /// </summary>
        public static void Click(string text)
        {
            click = text;
        }

        public static void Run(float seconds)
        {
            for (int i = Frames(seconds); i > 0 && !Quit; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            objects.ToList().ForEach(Awaken);
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.enabled && !behaviour.started))
            {
                behaviour.started = true;
                IEnumerator routine = behaviour.Call("Start") as IEnumerator;
                if (routine != null)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            Physics();
            Behaviours().Where(behaviour => behaviour.enabled).ToList().ForEach(behaviour => behaviour.Call("Update"));
            foreach (Coroutine invoke in invokes.Where(invoke => invoke.Frame <= frame).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.Owner)
                {
                    invoke.Owner.Call(invoke.MethodName);
                }
            }
            foreach (Coroutine routine in coroutines.Where(routine => routine.Frame <= frame).ToList())
            {
                coroutines.Remove(routine);
                Resume(routine);
            }
            Drawn.Clear();
            Behaviours().Where(behaviour => behaviour.enabled).ToList().ForEach(behaviour => behaviour.Call("OnGUI"));
            click = null;
            foreach (Tuple<Object, int> destroy in destroys.Where(destroy => destroy.Item2 <= frame).ToList())
            {
                destroys.Remove(destroy);
                destroy.Item1.destroyed = true;
            }
            objects.RemoveAll(obj => !obj.Alive);
            heldBefore = new HashSet<KeyCode>(Held);
            frame++;
            if (levelToLoad != null)
            {
                string scene = levelToLoad;
                levelToLoad = null;
                Load(scene);
            }
        }

        private static void Load(string scene)
        {
            objects.Where(obj => !obj.persistent).ToList().ForEach(obj => obj.destroyed = true);
            objects.RemoveAll(obj => !obj.Alive);
            Scene = scene;
            loadFrame = frame;
            builders[scene]();
            objects.ToList().ForEach(Awaken);
        }

        internal static void Awaken(GameObject obj)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(behaviour => !behaviour.awoken).ToList())
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield and queues it for the frame in which that yield
        /// ends.
        /// </summary>
        internal static void Resume(Coroutine routine)
        {
            if (routine.Owner && routine.Body.MoveNext())
            {
                WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
                routine.Frame = frame + (wait == null ? 1 : Math.Max(1, Frames(wait.seconds)));
                coroutines.Add(routine);
            }
        }

        internal static int Frames(float seconds)
        {
            return (int)Math.Ceiling(seconds / Time.deltaTime - 0.001);
        }

        internal static List<Component> LiveComponents()
        {
            return objects.Where(obj => obj.Alive).SelectMany(obj => obj.components).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return LiveComponents().OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Moves each rigidbody by its velocity, then sends OnTriggerEnter and OnTriggerExit to
        /// both objects of each pair of boxes, one at least with a Rigidbody, that begin or stop
        /// overlapping.
        /// </summary>
        private static void Physics()
        {
            foreach (Rigidbody body in LiveComponents().OfType<Rigidbody>())
            {
                // Bodies move by velocity alone; this step adds no gravity, which Unity applies to
                // a Rigidbody by default.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            touching.RemoveWhere(pair => !pair.Item1 || !pair.Item2);
            List<Collider> colliders = LiveComponents().OfType<Collider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider first = colliders[i], second = colliders[j];
                    Tuple<Collider, Collider> pair = Tuple.Create(first, second);
                    bool overlap = Overlap(first, second);
                    // Unity sends trigger messages only when one of the colliders is marked as a
                    // trigger; here any overlapping box pair with a Rigidbody on either side
                    // counts.
                    if ((first.rigidbody || second.rigidbody) && overlap != touching.Contains(pair))
                    {
                        string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        if (overlap)
                        {
                            touching.Add(pair);
                        }
                        else
                        {
                            touching.Remove(pair);
                        }
                        Send(first.gameObject, message, second);
                        Send(second.gameObject, message, first);
                    }
                }
            }
        }

        private static bool Overlap(Collider first, Collider second)
        {
            Vector3 a = first.transform.position, b = second.transform.position;
            Vector3 sizeA = Scaled(first), sizeB = Scaled(second);
            return Math.Abs(a.x - b.x) * 2 < sizeA.x + sizeB.x && Math.Abs(a.y - b.y) * 2 < sizeA.y + sizeB.y && Math.Abs(a.z - b.z) * 2 < sizeA.z + sizeB.z;
        }

        private static Vector3 Scaled(Collider collider)
        {
            Vector3 scale = collider.transform.localScale;
            return new Vector3(collider.size.x * scale.x, collider.size.y * scale.y, collider.size.z * scale.z);
        }

        private static void Send(GameObject obj, string message, Collider other)
        {
            obj.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Call(message, other));
        }
    }
}
