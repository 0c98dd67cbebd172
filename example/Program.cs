/*
 * Drives the game from standard input. Start loads the intro with the chosen promotion address,
 * and Run turns each line into touches, a key, a message to a named object, waiting frames or a
 * listing of active objects. The finger position and whether it is down are kept between commands,
 * so a held touch is repeated as stationary in later frames. Touch, key and click commands each
 * run one frame, and a line that cannot be read is reported and skipped.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the engine: loads level "intro", then reads commands, one a line, and runs
/// frames with the touches, keys and UI button presses they ask for.
/// </summary>
public static class Host
{
    /// <summary>The promotion stand-in in stubs/, copied beside the program.</summary>
    public static readonly string promotion = new Uri(Path.Combine(AppContext.BaseDirectory, "promotion", "apps.xml")).AbsoluteUri;

    /// <summary>
    /// Shared by Touch, release and Frame: release reuses the last position, and Frame keeps a down
    /// finger on the screen.
    /// </summary>
    static bool fingerDown;
    static Vector2 finger;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : promotion);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start(string promotionAddress)
    {
        // Resetting first means a second Start begins from an empty engine. LoadLevel only marks
        // intro as pending, and the Frame that follows builds and wakes it.
        Engine.Reset();
        fingerDown = false;
        Levels.Register(promotionAddress);
        Application.LoadLevel("intro");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A key other than escape, like any unknown word, matches no case and falls through to
            // the report below.
            switch (words.Length == 0 ? "" : words[0])
            {
                case "": return;
                case "touch": Touch(TouchPhase.Began, Number(words[1]), Number(words[2])); return;
                case "drag": Touch(TouchPhase.Moved, Number(words[1]), Number(words[2])); return;
                case "release": Touch(TouchPhase.Ended, finger.x, finger.y); return;
                case "key" when words[1] == "escape":
                    Input.keysDown.Add(KeyCode.Escape);
                    Frame();
                    return;
                case "click": Click(words); return;
                case "wait":
                    // Seconds become frames by rounding: wait 0.5 gives 0.5 / (1/60) = 30 frames,
                    // and anything under half a frame gives none.
                    for (int i = (int)Math.Round(Number(words[1]) / Engine.frameTime); i > 0; i--)
                        Frame();
                    return;
                case "show": Show(); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
        }
        // Reached by every line that matched no case, and by a missing argument or an unreadable
        // number, which the filter above swallows.
        Engine.Report("not understood, skipped: " + line);
    }

    /// <summary>A finger that is down and not moved stays on the screen, stationary.</summary>
    static void Frame()
    {
        if (fingerDown && Input.touches.Length == 0)
            Input.touches = new[] { new Touch { position = finger, phase = TouchPhase.Stationary } };
        Engine.Frame();
    }

    static void Touch(TouchPhase phase, float x, float y)
    {
        finger = new Vector2(x, y);
        fingerDown = phase != TouchPhase.Ended;
        Input.touches = new[] { new Touch { position = finger, phase = phase } };
        Frame();
    }

    /// <summary>click OBJECT METHOD [NUMBER]: a UI button on the active object of that name.</summary>
    static void Click(string[] words)
    {
        float number = 0;
        // In "click My Panel Show 2" (five words), 2 parses, so methodAt = 3, the name is "My
        // Panel" and Show gets 2. With three words the last word is always the method name, even
        // if it is a number.
        bool hasNumber = words.Length > 3 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        int methodAt = words.Length - (hasNumber ? 2 : 1);
        string name = string.Join(" ", words.Skip(1).Take(methodAt - 1));
        GameObject target = GameObject.Find(name);
        if (target == null)
            Engine.Report("no active object named " + name);
        else
            target.SendMessage(words[methodAt], hasNumber ? (object)number : null);
        Frame();
    }

    static void Show()
    {
        // Lists active objects in Engine.objects order, with position, scale and sprite name; no
        // frame is run.
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
            Engine.Report(g.name + " at " + g.transform.position + " scale " + g.transform.localScale
                + (renderer != null && renderer.sprite != null ? " sprite " + renderer.sprite.name : ""));
        }
    }

    static float Number(string word)
    {
        // Invariant culture reads 0.5 with a dot on any locale. A bad word throws FormatException,
        // which Run catches.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
