/*
 * Starts the game with a screen width taken from the first argument, or 1920 when there is none,
 * then turns each console line into a command until input ends or quit is set. Start clears quit,
 * registers the scenes, sets a full-screen 16:9 resolution, loads "Menu" and runs one frame.
 * Command splits a line into words and acts on the first word: it advances frames, feeds input,
 * clicks a named Button or prints the scene. The static quit flag is shared state: the
 * application's quitting event sets it, and both the read loop and the wait loop stop on it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part, which Unity plays in the real game: loads the Menu, reads typed commands and runs the frames.
public static class Host
{
    /// <summary>
    /// One frame step in seconds; "wait 4.2" becomes Math.Round(4.2 / Frame) = 252 frames.
    /// </summary>
    public const float Frame = 1 / 60f;
    public static bool quit;

    /// <summary>
    /// The static constructor subscribes only once, however many times Start runs.
    /// </summary>
    static Host() => Application.quitting += () => quit = true;

    public static void Main(string[] args)
    {
        // int.Parse throws on an argument that is not a whole number.
        Start(args.Length > 0 ? int.Parse(args[0]) : 1920);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start(int screenWidth)
    {
        // Clearing quit lets the game start again in the same process after an exit, as the tests
        // do.
        quit = false;
        Scenes.Register();
        // Height uses integer arithmetic: 1920 gives 1080, 1280 gives 720 and 800 gives 450.
        Screen.SetResolution(screenWidth, screenWidth * 9 / 16, true);
        SceneManager.LoadScene("Menu");
        // One frame runs right after the load, so the first command meets a scene that has already
        // had a frame.
        SceneManager.RunFrame(Frame);
    }

    public static void Command(string line)
    {
        // A blank line gives no words, so FirstOrDefault returns null and the usage text is
        // printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Zero or negative seconds run no frame, and "wait 0.5" runs 30 frames; a missing
                // number throws IndexOutOfRangeException.
                for (int frames = (int)Math.Round(Number(words[1]) / Frame); frames > 0 && !quit; frames--)
                {
                    SceneManager.RunFrame(Frame);
                }
                break;
            case "key":
                // Enum.Parse throws on a name that is not a KeyCode member.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Input.Touch(Number(words[1]), Number(words[2]));
                break;
            case "release":
                Input.Release();
                break;
            case "tap":
                // If no object has that name, button is null and the message below is printed.
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button)
                {
                    button.Press();
                }
                else
                {
                    Console.WriteLine("no button " + words[1]);
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, key Escape|C, touch X Y, release, tap BUTTON, show");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way under any machine locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("text " + text.name + ": " + text.text);
        }
        // Only root objects are listed, each with its world position.
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            Console.WriteLine("object " + root.name + " " + root.position);
        }
    }
}
