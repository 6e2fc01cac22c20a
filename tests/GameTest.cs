using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh as Program.Main does, with its own PlayerPrefs in memory, and
/// plays it with the host's commands. No script may throw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> output = new List<string>();

    protected static readonly (string, int)[] SandwichUnlocked =
    {
        ("BreadTapLockItemUnlocked", 1), ("PattyTapLockItemUnlocked", 1),
        ("PattyStoveLockItemUnlocked", 1), ("SandwichPlateLockItemUnlocked", 1),
    };

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = null;
        GameConstants.checkForWatchVideo = null;
        Commands.Quit = false;
        UnityEngine.Random.InitState(1);
        Engine.Output = output.Add;
        Engine.SceneBuilder = Scenes.Build;
    }

    public void Dispose()
    {
        Assert.DoesNotContain(output, line => line.StartsWith("Exception"));
    }

    /// <summary>Starts on the menu with these saved values.</summary>
    protected void Launch(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Engine.LoadScene(0);
        Engine.RunFrame();
    }

    /// <summary>Runs host commands, one a line.</summary>
    protected void Run(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            Commands.Run(line);
        }
    }

    /// <summary>Opens level n from the map (levels up to n unlocked) and presses Play.</summary>
    protected void PlayLevel(int n, params (string key, int value)[] prefs)
    {
        var all = new List<(string, int)>(prefs);
        for (int i = 2; i <= n; i++)
        {
            all.Add((GameConstants.levelNumber + i, 1));
        }
        Launch(all.ToArray());
        Run($"click PlayButton\nclick Level{n}\nwait 1\nclick TargetPlayButton");
    }

    protected GameObject Find(string name) => Engine.Find(name);

    protected string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected bool Printed(string text) => output.Exists(line => line.Contains(text));

    protected static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

    protected static T Script<T>(string name) => Engine.Find(name).GetComponent<T>();
}
