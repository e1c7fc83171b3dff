// Shared by the tests: each starts the game afresh through the example's host, with saves in a fresh folder.
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// base of every test class; the constructor runs before each test
/// </summary>
public abstract class Game
{
    protected Game()
    {
        // a new temporary folder per test, so a save from one test is never read by another
        UnityEngine.Application.persistentDataPath = Directory.CreateTempSubdirectory("catgame").FullName;
        // a fixed seed makes every roll the same on every run
        UnityEngine.Random.InitState(7);
        Host.Start();
    }

    protected static string Run(string lines) { return Host.Run(lines); }

    // A new game from the title: the cat maker saves, its Fader's events load Fort Pawprint.
    protected const string NewGame = "click Button-NewGame\nframes 1\nclick Button-Save\nsend Fader ChangeScene\nframes 1\nsend Fader Destroy\nframes 2";
}
