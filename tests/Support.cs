using System;
using System.IO;
using CnControls;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: an empty engine, its own PlayerPrefs folder (a new player),
/// the player program's scene and prefab tables, no level rule left from an earlier test, and the console output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        EngineHost.Reset();
        EngineHost.PrefsFolder = prefs;
        CnInputManager.SetAxis("Vertical", 0);
        DpadInputHelper.ToggleControlInput(true);
        CarParkGameRule.single = null;
        GameScenes.Register();
    }

    /// <summary>What the game printed so far (Debug.Log, and "Error: ..." for errors and exceptions).</summary>
    protected string Log => log.ToString();

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        EngineHost.Step();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Restarts the program: objects gone, saved data kept.</summary>
    protected static void Restart()
    {
        EngineHost.Reset();
        EngineHost.PrefsFolder = EngineHost.PrefsFolder;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Console.SetOut(console);
        if (Directory.Exists(prefs))
        {
            Directory.Delete(prefs, true);
        }
    }
}
