using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's host on a fresh save folder and plays commands through it; what the game
/// prints is kept in printed.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string save = Directory.CreateTempSubdirectory("game-test").FullName;
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        ChangeCircle.timeSpeedForTimePassing = ChangeCircle.timeSpeedForShirinking = 1;
        Console.SetOut(printed);
        Host.Start(save);
    }

    protected string SaveFolder => save;

    protected void Restart() => Host.Start(save);

    protected string Do(params string[] commands)
    {
        string answer = "";
        foreach (string command in commands) answer += Host.Command(command);
        return answer;
    }

    protected string Show(string name) => Host.Command("show " + name);

    /// <summary>How many lines of what show printed are this line alone.</summary>
    protected static int Count(string shown, string line) => shown.Split('\n').Count(l => l.Trim() == line);

    protected static Transform Object(string name) => GameObject.Find(name).transform;

    /// <summary>From the menu into a level, its start dialog closed and the level activated.</summary>
    protected void StartLevel(int level)
    {
        if (EngineLoop.SceneName != "Main") Restart();
        Do("click MainUIController OnClickPlay " + level, "wait 1", "click _UIController OnCLickLevelStart", "click _levelController OnClickStart");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(save, true);
    }
}
