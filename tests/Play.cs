using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as example/ builds it, from Splash, with empty PlayerPrefs and a fixed seed: in this
/// process (the engine stand-in is one static world), or as a separate run of example/ where the ball
/// game's statics must start fresh.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected string Log => log.ToString();

    protected void Start(params string[] options)
    {
        Console.SetOut(log);
        Program.Start(new[] { "--prefs", prefs, "--seed", "1" }.Concat(options).ToArray());
    }

    /// <summary>Starts and plays on until Game1Slice has run its first frames.</summary>
    protected void Knife(params string[] options)
    {
        Start(options);
        Do("frames 60");
    }

    /// <summary>Goes from the knife game through the menu to the ball game.</summary>
    protected void Ball()
    {
        Knife();
        Do("click Canvas/Home", "frames 2", "click Canvas/Game1", "frames 2");
    }

    protected void Restart()
    {
        Program.Stop();
        Knife();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Do(c);
    }

    /// <summary>The object at the path as `screen` writes it, shown or not.</summary>
    protected static GameObject Get(string path) => Engine.All().First(g => Program.PathOf(g) == path);
    protected static bool Shown(string path) => Get(path).activeInHierarchy;
    protected static string Text(string path) => Get(path).GetComponent<Text>().text;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected static Player Player => UnityEngine.Object.FindObjectOfType<Player>();
    protected static Knife PlayerKnife => Player.GetComponentInChildren<Knife>();
    protected static bool Whole => Program.Children(PlayerKnife.gameObject).Any(c => c.name == "Whole" && c.activeSelf);

    /// <summary>Holds the knife down, lifting it before the obstacles of the given tags, until done or out of frames.</summary>
    protected void Slice(Func<bool> done, params string[] avoid)
    {
        bool held = false;
        for (int f = 0; f < 3000 && !done(); f++)
        {
            float z = Player.transform.position.z;
            bool danger = Program.Children(Get("Objects")).Any(o => avoid.Contains(o.tag) && o.transform.position.z - z > 0.2f && o.transform.position.z - z < 2.2f);
            if (danger == held)
            {
                Do(danger ? "up" : "down");
                held = !danger;
            }
            Do("frames 1");
        }
        Assert.True(done());
    }

    /// <summary>A separate run of example/ with these commands typed at it; what it wrote.</summary>
    protected string Run(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", "example.dll --prefs \"" + prefs + "\" --seed 1")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        using var run = Process.Start(start);
        foreach (var c in commands) run.StandardInput.WriteLine(c);
        run.StandardInput.Close();
        string output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();
        return output;
    }

    public void Dispose()
    {
        Program.Stop();
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
