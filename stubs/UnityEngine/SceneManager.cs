// Stand-in for the Unity engine: the scenes by name and the player loop that runs the scripts frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resume;
            public int frame;
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static string pending;
        static int frame;

        // The host's part: a builder per scene name, then frames.
        public static void Register(string scene, Action build) => builders[scene] = build;

        // Loaded at the start of the next frame.
        public static void LoadScene(string scene) => pending = scene;

        public static void RunFrame(float seconds)
        {
            if (pending != null)
            {
                Load();
            }
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            Input.NextFrame();

            List<MonoBehaviour> scripts = GameObject.all.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            Run(scripts.Where(s => !s.awoken), s => s.awoken = true, "Awake");
            Run(scripts.Where(s => !s.started), s => s.started = true, "Start");
            // Only Awake, Start and Update are called, whereas Unity also runs OnEnable,
            // FixedUpdate and LateUpdate.
            Run(scripts.Where(s => s.started), s => { }, "Update");

            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && Time.time >= routine.resume)
                {
                    Step(routine);
                }
            }
            foreach (var invoke in invokes.Where(i => Time.time >= i.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                {
                    invoke.owner.Call(invoke.method);
                }
            }
            // Destroyed objects get no OnDestroy call here, unlike in Unity.
            foreach (Object obj in destroyQueue.ToList())
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.transform.parent?.children.Remove(gameObject.transform);
                    gameObject.Remove();
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            destroyQueue.Clear();
        }

        static void Run(IEnumerable<MonoBehaviour> scripts, Action<MonoBehaviour> mark, string method)
        {
            foreach (MonoBehaviour script in scripts.ToList())
            {
                if (script && script.gameObject.activeInHierarchy)
                {
                    mark(script);
                    script.Call(method);
                }
            }
        }

        /// <summary>
        /// The old scene's objects are only marked destroyed, with no OnDisable or OnDestroy,
        /// whereas Unity calls both on each script when a scene unloads.
        /// </summary>
        static void Load()
        {
            foreach (GameObject obj in GameObject.all)
            {
                obj.destroyed = true;
            }
            GameObject.all.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Application.loadedLevelName = pending;
            pending = null;
            builders[Application.loadedLevelName]();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        // yield return 0 waits a frame; WaitForSeconds waits in scaled time.
        static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.resume = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }
}
