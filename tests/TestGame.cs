using System;
using System.IO;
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
        Player = new Player(SavePath, developmentBuild);
    }

    public GameObject Screen(string name) => Scene.Screen(Gs, name);

    public T Ui<T>(string screen) where T : Component => Screen(screen).GetComponent<T>();

    public bool Shown(string screen) => Screen(screen).activeInHierarchy;

    public void Dispose()
    {
        File.Delete(SavePath);
        Assert.Empty(Host.exceptions);
    }
}
