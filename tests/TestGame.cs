using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started the way the example starts it, with its own save file; commands go through the
/// example's Player. Disposing checks that no script threw.
/// </summary>
public sealed class TestGame : IDisposable
{
    public readonly string SavePath = Path.Combine(Path.GetTempPath(), "skate-test-" + Guid.NewGuid() + ".txt");
    readonly bool developmentBuild;
    public Player Player;

    public TestGame(bool developmentBuild = false)
    {
        this.developmentBuild = developmentBuild;
        UnityEngine.Random.InitState(7);
        Player = new Player(SavePath, developmentBuild);
    }

    public GameState Gs => Player.gs;

    /// <summary>Runs a typed command and returns what the example prints.</summary>
    public string Do(string command) => Player.Execute(command);

    /// <summary>Quits and starts again on the same save file: a new GameState and Data load it.</summary>
    public void Restart()
    {
        Assert.Empty(Host.exceptions);
        Player = new Player(SavePath, developmentBuild);
    }

    public GameObject Screen(string name) => Scene.Screen(Gs, name);

    public T Ui<T>(string screen) where T : Component => Screen(screen).GetComponent<T>();

    public bool Shown(string screen) => Screen(screen).activeInHierarchy;

    [DllImport("libc", EntryPoint = "setenv")]
    public static extern int SetNativeEnvironment(string name, string value, int overwrite);

    /// <summary>Points the native tracker's log (GOLIATH_LOG, read by native code) at a new file.</summary>
    public static string NewTrackerLog()
    {
        string log = Path.Combine(Path.GetTempPath(), "goliath-" + Guid.NewGuid() + ".log");
        SetNativeEnvironment("GOLIATH_LOG", log, 1);
        return log;
    }

    public void Dispose()
    {
        File.Delete(SavePath);
        Assert.Empty(Host.exceptions);
    }
}
