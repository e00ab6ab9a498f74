// A plain stand-in for the game engine: the frame step, time, input and scene loading that a host
// drives; rendering, physics beyond trigger boxes, and the editor are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int due;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<BoxCollider> entered = new HashSet<BoxCollider>();
        static int frame;
        static float physicsTime;
        const float physicsStep = 0.02f;

        /// <summary>All objects in hierarchy order; with activeOnly, those active in the hierarchy.</summary>
        internal static IEnumerable<GameObject> Objects(bool activeOnly) => roots.ToArray().SelectMany(r => Walk(r, activeOnly));

        static IEnumerable<GameObject> Walk(Transform node, bool activeOnly)
        {
            if (activeOnly && !node.gameObject.activeSelf)
            {
                return Enumerable.Empty<GameObject>();
            }
            return node.children.ToArray().SelectMany(c => Walk(c, activeOnly)).Prepend(node.gameObject);
        }

        /// <summary>One frame of Time.deltaTime.</summary>
        public static void Step()
        {
            frame++;
            Input.NextFrame();
            List<Component> scripts = Objects(false).SelectMany(g => g.components).ToList();
            // Awake waits for the next step here, together with Start, unlike Unity, which calls
            // Awake as soon as a script is added to an active object.
            foreach (Component script in scripts.Where(s => s.live && !s.awake))
            {
                script.awake = true;
                script.Call("Awake");
            }
            foreach (Component script in scripts.Where(s => s.live && s.awake && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            // FixedUpdate runs once for each physics step of 1/50 s that the frames have covered:
            // not at all in a short frame, more than once in a long one.
            for (physicsTime += Time.deltaTime; physicsTime > physicsStep - 0.0001f; physicsTime -= physicsStep)
            {
                Run(scripts, "FixedUpdate");
            }
            Triggers();
            Run(scripts, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.live)
                {
                    routines.Remove(routine);
                }
                else if (frame >= routine.due)
                {
                    Resume(routine);
                }
            }
            destroying.ForEach(Remove);
            destroying.Clear();
            SceneManagement.SceneManager.Apply();
        }

        static void Run(List<Component> scripts, string method)
        {
            foreach (Component script in scripts.Where(s => s.live && s.started))
            {
                script.Call(method);
            }
        }

        /// <summary>Tells a trigger box's object when the character controller enters or leaves it.</summary>
        static void Triggers()
        {
            CharacterController mover = Object.FindObjectOfType<CharacterController>();
            BoxCollider[] boxes = mover ? Object.FindObjectsOfType<BoxCollider>() : new BoxCollider[0];
            entered.IntersectWith(boxes);
            foreach (BoxCollider box in boxes)
            {
                bool inside = box.Contains(mover.transform.position);
                if (inside != entered.Contains(box))
                {
                    if (inside) entered.Add(box); else entered.Remove(box);
                    box.gameObject.SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", mover);
                }
            }
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception error)
            {
                Console.Error.WriteLine(error);
                return;
            }
            float wait = routine.body.Current is WaitForSeconds seconds ? seconds.seconds : 0;
            routine.due = frame + Math.Max(1, (int)Math.Ceiling(wait / Time.deltaTime - 0.001));
            routines.Add(routine);
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.transform.Detach();
            MarkDestroyed(gameObject);
        }

        static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }
    }

    /// <summary>
    /// deltaTime here is a fixed 0.02 that the host may set, unlike Unity, where it is read-only
    /// and measured from each frame.
    /// </summary>
    public static class Time
    {
        /// <summary>The frame's length: 1/50 s unless the host sets another.</summary>
        public static float deltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { A, D, E, I, S, W, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Holds the axis at that value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>The keys are down during the next frame only.</summary>
        public static void Press(params KeyCode[] keys) => next.UnionWith(keys);

        internal static void NextFrame()
        {
            down = next;
            next = new HashSet<KeyCode>();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        /// <summary>The host's code that builds the scene of that name.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (builders.ContainsKey(sceneName))
            {
                pending = sceneName;
            }
            else
            {
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: it has no builder.");
            }
        }

        internal static void Apply()
        {
            if (pending == null)
            {
                return;
            }
            string sceneName = pending;
            pending = null;
            foreach (Transform root in Engine.roots.ToArray())
            {
                if (!root.gameObject.kept)
                {
                    Engine.Remove(root.gameObject);
                }
            }
            builders[sceneName]();
        }
    }
}
