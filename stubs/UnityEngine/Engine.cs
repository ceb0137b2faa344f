// Stand-in for the Unity engine: time, input, screen, application, saved prefs, sound, animation and collisions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { C, Escape }
    public enum WrapMode { Default, Once, Loop }
    public enum PrimitiveType { Sphere }
    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool touching;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// The button number is ignored, so every button reads as the single touch, whereas Unity
        /// tells buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button) => touching;

        // The host's part: a key pressed in the next frame, a touch held until it is released.
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Release() => touching = false;

        public static void Touch(float x, float y)
        {
            touching = true;
            mousePosition = new Vector3(x, y, 0);
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution currentResolution { get; private set; } = new Resolution { width = 1920, height = 1080 };
        public static int width => currentResolution.width;

        public static void SetResolution(int width, int height, bool fullscreen) =>
            currentResolution = new Resolution { width = width, height = height };
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// This always returns LinuxPlayer, whereas Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static event Action quitting;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// This only raises quitting and leaves the process running, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
    }

    // Kept in a file in the working folder, so that records last from one run to the next.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Every SetString and DeleteAll rewrites the whole file at once, whereas Unity keeps
        /// changes in memory until PlayerPrefs.Save or quit.
        /// </summary>
        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public readonly string text;

        public TextAsset(string text) => this.text = text;
    }

    public class AudioSource : Component
    {
        // Silent while its object is inactive, as Unity's is.
        public void PlayOneShot(AudioClip clip)
        {
            if (gameObject.activeInHierarchy)
            {
                Play(clip);
            }
        }

        /// <summary>
        /// Position and volume are ignored here, whereas Unity plays the clip at that point in
        /// space.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Play(clip);

        static void Play(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        /// <summary>
        /// An unknown name creates a new state with length 1, whereas Unity returns null.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();
    }

    public class AnimationState
    {
        public float speed = 1, time, length = 1;
    }

    // A box of the given size around the object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Touches(Collider other, out Vector3 normal)
        {
            Vector3 d = transform.position - other.transform.position;
            float x = (size.x + other.size.x) / 2 - Math.Abs(d.x);
            float y = (size.y + other.size.y) / 2 - Math.Abs(d.y);
            float z = (size.z + other.size.z) / 2 - Math.Abs(d.z);
            normal = x < z ? new Vector3(Math.Sign(d.x), 0, 0) : new Vector3(0, 0, Math.Sign(d.z));
            return x > 0 && y > 0 && z > 0;
        }
    }

    // Moves without blocking, then tells the mover's scripts of each active collider that it touches.
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            foreach (GameObject other in GameObject.all.Where(o => o != gameObject && o.activeInHierarchy).ToList())
            {
                Collider collider = other.GetComponent<Collider>();
                if (collider && Touches(collider, out Vector3 normal))
                {
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = other, normal = normal });
                }
            }
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
        public Vector3 normal;
    }
}
