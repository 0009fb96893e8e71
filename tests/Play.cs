using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example afresh for each test and plays typed commands through its host.
public abstract class Play
{
    protected static readonly string Server = new Uri(Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/refserver/"))).AbsoluteUri;
    protected static readonly string[] Table = { "Wadding", "Swab", "Pipet", "Jar", "Pliers", "Scissors", "Syringe", "Glue", "Laser", "NoIdeas", "Pshikalka" };
    readonly StringWriter output = new StringWriter();
    protected string Output => output.ToString();

    protected Play() => Console.SetOut(output);

    protected void Start(string server = null) => Host.Start(server ?? Server);

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }

    protected void StartGame()
    {
        Start();
        Run("send MenuController LoadGame", "frames 2");
    }

    // Rubs each of the tools' targets until it is done.
    protected static void Finish(params string[] tools)
    {
        foreach (var tool in tools) Run($"drag {tool} 0 3 11", $"drag {tool} 3 3 11");
    }

    // Presses the tool, drags it to (0, 3), then to (x, y), and holds it there.
    protected static void Rub(string tool, float x, float y)
    {
        Input.mousePosition = Get(tool).transform.position;
        Run($"send {tool} OnMouseDown");
        foreach (var to in new[] { new Vector3(0, 3, 0), new Vector3(x, y, 0) })
        {
            Input.mousePosition = to;
            Run($"send {tool} OnMouseDrag");
        }
    }

    protected static GameObject Get(string name) => Host.Named(name);
    protected static T Get<T>(string name) => Get(name).GetComponent<T>();
    protected static GameController Controller => Get<GameController>("Controller");
    protected static float Bar => Get<UnityEngine.UI.Slider>("ProgressBar").value;
}
