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
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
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

    protected void Restart()
    {
        Program.Stop();
        Knife();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Do(c);
    }

    protected static GameObject Find(string path) => Program.Find(path);
    protected static string Text(string path) => Find(path).GetComponent<Text>().text;
    protected static Player Player => UnityEngine.Object.FindObjectOfType<Player>();
    protected static Animator UI => Find("Canvas/UI").GetComponent<Animator>();

    /// <summary>Holds the knife down, lifting it before the obstacles of the given tags, until done or out of frames.</summary>
    protected void Slice(Func<bool> done, params string[] avoid)
    {
        bool held = false;
        for (int f = 0; f < 3000 && !done(); f++)
        {
            float z = Player.transform.position.z;
            bool danger = Program.Children(Find("Objects")).Any(o => avoid.Contains(o.tag) && o.transform.position.z - z > 0.2f && o.transform.position.z - z < 2.2f);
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
