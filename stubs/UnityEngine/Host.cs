// Stand-in for the Unity engine's player loop: frames on a simulated clock, behaviours' OnEnable,
// Start and Update, coroutines, tweens and scene loads. The host program registers the builder of
// each scene and runs the frames; a plain stand-in, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const float step = 1f / 30f;
        public static bool quit;

        internal const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static bool building;

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        static string pendingScene;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int after;
            public float until;
            public bool done;
        }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        internal static void Add(GameObject gameObject) => all.Add(gameObject);

        /// <summary>
        /// The active objects, or all of them, in hierarchy order.
        /// </summary>
        public static IEnumerable<GameObject> Objects(bool inactiveToo = false) =>
            all.Where(g => g.transform.parent == null).ToList().SelectMany(g => Walk(g, inactiveToo));

        static IEnumerable<GameObject> Walk(GameObject gameObject, bool inactiveToo) =>
            gameObject.activeSelf || inactiveToo
                ? new[] { gameObject }.Concat(gameObject.transform.children.ToList().SelectMany(c => Walk(c.gameObject, inactiveToo)))
                : Enumerable.Empty<GameObject>();

        /// <summary>
        /// OnEnable for each behaviour below that has become active in the hierarchy.
        /// </summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (building || gameObject.destroyed)
            {
                return;
            }
            bool active = gameObject.activeInHierarchy;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !behaviour.enabledCalled)
                {
                    behaviour.enabledCalled = true;
                    Call(behaviour, "OnEnable");
                }
                behaviour.enabledCalled = active;
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, any, null, Type.EmptyTypes, null);
            if (method != null)
            {
                Call(behaviour, method);
            }
        }

        /// <summary>
        /// Calls a script's method; an exception is printed and the game goes on, as in the engine.
        /// </summary>
        public static void Call(object target, MethodInfo method, params object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException.ToString());
            }
        }

        internal static void Error(string message) => Console.WriteLine("error: " + message);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            Resume(routine);
            if (!routine.done)
            {
                routines.Add(routine);
            }
        }

        static void Resume(Routine routine)
        {
            try
            {
                routine.done = !routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Error(e.ToString());
                routine.done = true;
            }
            routine.after = frame;
            // Any yielded value other than WaitForSeconds, WaitForEndOfFrame and null included,
            // waits one frame here; in Unity WaitForEndOfFrame resumes later in the same frame.
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        public static void AddTween(Func<bool> tween) => tweens.Add(tween);

        static void Frame()
        {
            frame++;
            // The clock advances a fixed 1/30 s per frame and ignores Time.timeScale, whereas
            // Unity scales Time.time and WaitForSeconds by it.
            Time.time = frame * step;
            List<MonoBehaviour> behaviours = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            // Only Start and Update run each frame here; Unity also calls LateUpdate after all
            // Updates.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            // Unity stops a behaviour's coroutines when its object is deactivated; here they go on
            // while the owner exists, active or not.
            foreach (Routine routine in routines.ToList())
            {
                // A small margin keeps the clock's rounding from costing a frame.
                if (routine.owner && !routine.done && frame > routine.after && Time.time + 0.001f >= routine.until)
                {
                    Resume(routine);
                }
            }
            routines.RemoveAll(r => r.done || !r.owner);
            foreach (Func<bool> tween in tweens.ToList())
            {
                if (!tween())
                {
                    tweens.Remove(tween);
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        public static void Run(float seconds)
        {
            for (int a = 0; a < Math.Round(seconds / step) && !quit; a++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame with Escape, the phone's back key, down.
        /// </summary>
        public static void Back()
        {
            Input.escape = true;
            Frame();
            Input.escape = false;
        }

        internal static void RequestScene(string scene)
        {
            if (scenes.ContainsKey(scene))
            {
                pendingScene = scene;
            }
            else
            {
                Debug.Log("Scene '" + scene + "' couldn't be loaded: it is not one of the host's scenes");
            }
        }

        static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject gameObject in all.ToList())
            {
                GameObject root = gameObject;
                while (root.transform.parent != null)
                {
                    root = root.transform.parent.gameObject;
                }
                if (!root.dontDestroy)
                {
                    gameObject.destroyed = true;
                    all.Remove(gameObject);
                }
            }
            building = true;
            scenes[scene]();
            building = false;
            foreach (GameObject gameObject in all.Where(g => g.transform.parent == null).ToList())
            {
                Refresh(gameObject);
            }
        }

        /// <summary>
        /// Ends every object, routine and tween and sets the clock back, as a new start of the game.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in all)
            {
                gameObject.destroyed = true;
            }
            all.Clear();
            routines.Clear();
            tweens.Clear();
            pendingScene = null;
            quit = false;
            frame = 0;
            Time.time = 0f;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static bool escape;

        /// <summary>
        /// Only Escape, held for one frame by Back, can read true; Unity reports whichever key went
        /// down that frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}
