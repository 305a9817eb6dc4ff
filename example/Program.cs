/*
 * Runs the simulated game from typed text. Start resets the engine, registers Loading, Main and
 * twenty level scenes in build order, loads scene 0 and advances one frame; Main then passes each
 * input line through Run to Command. Every command except wait and show first calls
 * Engine.RunStarts. Commands find their objects by name through Named, and show prints the active
 * hierarchy through Show. A failing command is logged, not rethrown, so one bad line does not end
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: adds the scenes in build order, loads scene 0, then runs typed commands, one a line.
public static class Host
{
    public const float FrameTime = 1f / 60;

    public static void Main(string[] args)
    {
        // "--android abc" gives the channel abc; with no flag, or the flag as the last argument,
        // the channel is null and the run is not Android.
        int android = Array.IndexOf(args, "--android");
        Start(android >= 0 && android + 1 < args.Length ? args[android + 1] : null, "PlayerPrefs.txt");
        string line;
        // Reading stops when a frame sets Engine.quit or the input ends (ReadLine returns null).
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // channel: run as on Android with the stand-in answering it; null: not Android
    public static void Start(string channel, string prefsFile = null)
    {
        Engine.Reset();
        Engine.PrefsFile(prefsFile);
        if (channel != null)
        {
            Engine.platform = RuntimePlatform.Android;
            Engine.androidChannel = channel;
        }
        Engine.AddScene("Loading", MenuScenes.Loading);
        Engine.AddScene("Main", MenuScenes.MainScene);
        for (int i = 1; i <= 20; i++)
        {
            // The copy is needed because a C# for loop has one variable for all passes; capturing
            // i would make every level lambda see 21. The scenes are named _1 to _20 and follow
            // Loading and Main in the order they are added.
            int level = i;
            Engine.AddScene("_" + level, () => LevelScene.Level(level));
        }
        SceneManager.LoadScene(0);
        Engine.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // A missing argument word (IndexOutOfRangeException) or an unparsable number ends only
        // this command and is logged as the exception's type name and message.
        try
        {
            Command(words);
        }
        catch (Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
    }

    static void Command(string[] words)
    {
        if (words[0] != "wait" && words[0] != "show")
        {
            Engine.RunStarts();
        }
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames at 60 a second, rounded: wait 0.05 runs 3 frames,
                // wait 1.05 runs 63, wait 0.02 runs 1. Zero or a negative number runs none.
                for (int i = (int)Math.Round(float.Parse(words[1]) / FrameTime); i > 0 && !Engine.quit; i--)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "press":
            case "release":
                // The key must be a KeyCode member name such as RightArrow; any other word is
                // reported and nothing is pressed.
                if (!Enum.TryParse(words[1], out KeyCode key))
                {
                    Console.WriteLine("Unknown key: " + words[1]);
                }
                else if (words[0] == "press")
                {
                    Engine.Press(key);
                }
                else
                {
                    Engine.Release(key);
                }
                break;
            case "click":
                GameObject target = Named(words[1]);
                Button button = target ? target.GetComponent<Button>() : null;
                // A name that is not found is already reported by Named. A found object without a
                // Button is reported here, and a button that is not interactable is ignored
                // silently.
                if (target && button == null)
                {
                    Console.WriteLine(words[1] + " is not a button");
                }
                else if (button != null && button.interactable)
                {
                    button.onClick.Invoke();
                }
                break;
            case "down":
                // The handlers are copied to a list before any is called, so a handler that adds
                // or removes components does not break the loop.
                GameObject pressed = Named(words[1]);
                if (pressed)
                {
                    // every pointer-down handler on it, as for up
                    foreach (IPointerDownHandler handler in pressed.components.OfType<IPointerDownHandler>().ToList())
                    {
                        handler.OnPointerDown(new PointerEventData());
                    }
                }
                break;
            case "up":
                GameObject released = Named(words[1]);
                if (released)
                {
                    // every pointer-up handler on it, as Unity's event system sends it
                    foreach (IPointerUpHandler handler in released.components.OfType<IPointerUpHandler>().ToList())
                    {
                        handler.OnPointerUp(new PointerEventData());
                    }
                }
                break;
            case "touch":
            case "part":
                // Touch only finds objects that are active in the hierarchy, while part also finds
                // inactive ones, so two objects can still be parted after one has been hidden.
                GameObject a = Named(words[1], words[0] == "touch"), b = Named(words[2], words[0] == "touch");
                if (a && b && words[0] == "touch")
                {
                    Engine.Touch(a, b);
                }
                else if (a && b)
                {
                    Engine.Part(a, b);
                }
                break;
            case "send":
                // The optional third word is passed as a string argument; without it the message
                // gets null. The ?. skips an object that was not found.
                Named(words[1])?.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "show":
                foreach (GameObject root in Engine.objects.Where(go => go.transform.parent == null && go.activeSelf))
                {
                    Show(root, "");
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    // the first object of that name (active in the hierarchy unless activeOnly is false)
    static GameObject Named(string name, bool activeOnly = true)
    {
        // When several objects share the name, the earliest in Engine.objects wins.
        GameObject found = Engine.objects.FirstOrDefault(go => go.name == name && (go.activeInHierarchy || !activeOnly));
        if (!found)
        {
            Console.WriteLine("No " + (activeOnly ? "active " : "") + "object named " + name);
        }
        return found;
    }

    // the renderer's stand-in: what is active, indented, with what it shows
    static void Show(GameObject go, string indent)
    {
        // Each line is the indented name followed by what its components show, joined by two
        // spaces.
        List<string> parts = new List<string> { indent + go.name };
        if (go.GetComponent<Text>() is Text text)
        {
            parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        }
        if (go.GetComponent<Image>() is Image image)
        {
            Sprite sprite = image.overrideSprite ?? image.sprite;
            if (sprite)
            {
                parts.Add("sprite " + sprite.name);
            }
            // Colour is printed only when it is not opaque white, and fill only below 1, with two
            // decimals (fill 0.25).
            if (image.color.r != 1 || image.color.g != 1 || image.color.b != 1 || image.color.a != 1)
            {
                parts.Add("colour " + image.color);
            }
            if (image.fillAmount < 1)
            {
                parts.Add("fill " + image.fillAmount.ToString("0.00"));
            }
        }
        if (go.GetComponent<Button>() is Button button)
        {
            parts.Add(button.interactable ? "button" : "button, not interactable");
        }
        if (go.GetComponent<Animator>() is Animator animator && animator.state != "")
        {
            parts.Add("anim " + animator.state);
        }
        if (go.GetComponent<AudioSource>() is AudioSource audio)
        {
            parts.Add((audio.isPlaying ? "music playing" : "music stopped") + (audio.mute ? ", muted" : ""));
        }
        // This is the world position, printed only away from the origin; velocity likewise appears
        // only when nonzero.
        if (go.transform.position != new Vector3(0, 0, 0))
        {
            parts.Add("at " + go.transform.position);
        }
        if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body && (body.velocity.x != 0 || body.velocity.y != 0))
        {
            parts.Add("velocity " + body.velocity);
        }
        Console.WriteLine(string.Join("  ", parts));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // A child that is inactive in itself is skipped along with everything below it.
            if (go.transform.GetChild(i).gameObject.activeSelf)
            {
                Show(go.transform.GetChild(i).gameObject, indent + "  ");
            }
        }
    }
}
