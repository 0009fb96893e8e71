// Plays the engine's part: loads the scenes built in Scenes.cs, runs the frames and reads typed
// commands, one a line, until the game quits or the input ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Runs the game without an engine: Host builds the Menu scene and runs one frame, then each input
// line becomes one command until Quit is asked or input ends. With no argument, stubs/refserver/
// under the working directory becomes a file URL for the game's downloads. Frames reach objects
// only through named messages, and Host and the game share state through the static Input and
// Application fields.
Host.Start(args.Length > 0 ? args[0] : new Uri(Path.GetFullPath("stubs/refserver/")).AbsoluteUri);
string line;
while (!Application.quitAsked && (line = Console.ReadLine()) != null)
{
    // SendMessage calls through reflection, which wraps the game's exceptions; GetBaseException
    // prints the innermost message, and the loop goes on.
    try { Host.Do(line); }
    catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); }
}

public static class Host
{
    /// <summary>
    /// A level's number is its index here: Menu 0, Game 1, GameOver 2, as Scenes.Build expects.
    /// </summary>
    public static readonly string[] Levels = { "Menu", "Game", "GameOver" };
    public static string FttpUrl;
    const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;
    const float Step = 0.01f;
    static readonly HashSet<GameObject> woken = new HashSet<GameObject>();
    static GameObject held;

    // Clears what a previous run left, loads Menu and runs its first frame.
    public static void Start(string fttpUrl)
    {
        FttpUrl = fttpUrl;
        foreach (var g in GameObject.All.ToList()) Object.Destroy(g);
        woken.Clear();
        held = null;
        Application.levelCount = Levels.Length;
        Application.quitAsked = false;
        Load("Menu");
        Frame();
    }

    /// <summary>
    /// A child of a kept object is kept too, however deep, so it survives every load with its
    /// ancestor.
    /// </summary>
    static bool Kept(GameObject g) => g.kept || g.parent != null && Kept(g.parent);

    static void Load(string level)
    {
        foreach (var g in GameObject.All.Where(g => !Kept(g)).ToList()) Object.Destroy(g);
        Application.loadedLevel = Array.IndexOf(Levels, level);
        Scenes.Build(Application.loadedLevel);
        // Only survivors get OnLevelWasLoaded, after the new scene exists; new objects get Awake
        // and Start in the next Frame instead.
        foreach (var g in GameObject.All.Where(Kept).ToList())
            g.SendMessage("OnLevelWasLoaded", Application.loadedLevel, Quiet);
    }

    public static void Frame()
    {
        // woken.Add is true only the first time, so inactive objects wait until they become
        // active, and objects made during these calls wake next frame.
        var fresh = GameObject.All.Where(g => g.activeInHierarchy && woken.Add(g)).ToList();
        foreach (var g in fresh) g.SendMessage("Awake", null, Quiet);
        foreach (var g in fresh) g.SendMessage("Start", null, Quiet);
        held?.SendMessage("OnMouseDrag", null, Quiet);
        foreach (var g in GameObject.All.Where(g => g.activeInHierarchy && woken.Contains(g)).ToList())
        {
            g.SendMessage("Update", null, Quiet);
            g.SendMessage("FixedUpdate", null, Quiet);
        }
        // The request is cleared before loading, so one made during the load survives to the next
        // frame.
        var level = Application.levelAsked;
        Application.levelAsked = null;
        if (level != null) Load(level);
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null: break;
            case "show": Show(w.Length > 1 ? Named(w[1]) : null); break;
            // A fourth word goes as an int when it parses, else as a string: send music OpenUrl 0
            // passes 0. Missing words throw.
            case "send": Named(w[1]).SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out var n) ? n : w[3]); break;
            case "key":
                // The key is down for this one frame only.
                Input.pressed = Enum.Parse<KeyCode>(w[1]);
                Frame();
                Input.pressed = null;
                break;
            case "drag": Drag(Named(w[1]), float.Parse(w[2]), float.Parse(w[3]), w.Length > 4 ? int.Parse(w[4]) : 0); break;
            case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Frame(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    public static GameObject Named(string name) =>
        GameObject.All.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);

    // Presses the mouse on the object, moves it to (x, y), then n frames up and down there.
    static void Drag(GameObject g, float x, float y, int n)
    {
        Input.mousePosition = g.transform.position;
        g.SendMessage("OnMouseDown", null, Quiet);
        held = g;
        // Runs n + 1 frames, y wiggling by Step: n = 2 gives y, y + 0.01, y.
        for (int i = 0; i <= n; i++)
        {
            Input.mousePosition = new Vector3(x, y + i % 2 * Step, 0);
            Frame();
        }
        // held is cleared first, so no OnMouseDrag follows the release.
        held = null;
        g.SendMessage("OnMouseUp", null, Quiet);
    }

    static void Show(GameObject shown)
    {
        foreach (var g in shown == null ? GameObject.All : new List<GameObject> { shown })
            Console.WriteLine($"{g.name} {(g.activeInHierarchy ? "active" : "inactive")} at {g.transform.position}");
        if (shown == null) return;
        foreach (var c in shown.components)
        {
            Console.WriteLine(c.GetType().Name);
            foreach (var f in c.GetType().GetFields())
                Console.WriteLine($"  {f.Name} = {Text(f.GetValue(c))}");
        }
    }

    /// <summary>
    /// Strings are tested before IEnumerable so they print whole; other collections nest, so
    /// Animator.bools prints as [[trans, False]].
    /// </summary>
    static string Text(object v) => v == null ? "null" : v is string s ? s
        : v is IEnumerable e ? "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]" : v.ToString();
}
