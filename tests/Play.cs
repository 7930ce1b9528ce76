using System;
using System.IO;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host with a data folder of the test's own.</summary>
public static class Play
{
    public static string NewDataPath()
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A fresh start, on a new data folder unless one is given.</summary>
    public static string Start(string dataPath = null)
    {
        dataPath = dataPath ?? NewDataPath();
        GameHost.Start(dataPath);
        return dataPath;
    }

    public static void Tap(string path)
    {
        var go = GameHost.Find(path);
        Assert.True(go != null, "no such object: " + path);
        Runtime.Tap(go);
        Runtime.Wait(GameHost.SettleSeconds);
    }

    public static string Scene => Runtime.ActiveSceneName;

    public static T Managers<T>() where T : Component => GameObject.Find("Managers").GetComponent<T>();

    public static Player Player => Managers<PlayerManager>().GetPlayer();

    public static SaveLoadManager Saves => GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>();

    /// <summary>The text at that path without its rich-text tags; empty when there is none.</summary>
    public static string Text(string path) => Regex.Replace(GameHost.Find(path)?.GetComponent<Text>().text ?? "", "<[^>]*>", "");

    /// <summary>What the action prints on the console.</summary>
    public static string Printed(Action act)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { act(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>A battle with that enemy, from the debug panel.</summary>
    public static void Fight(int enemy)
    {
        GameHost.Find("Canvas/Debug/Enemies").GetComponent<Dropdown>().value = enemy;
        Tap("Canvas/Debug/Fight");
    }

    /// <summary>From the first start through the settings and the loading screen to the main scene.</summary>
    public static void NewRun(string difficulty = "Normal", string job = "Warrior", string dataPath = null)
    {
        Start(dataPath);
        if (Scene == "privacy") Tap("Canvas/PrivacyWindow/OK");
        Tap("Canvas/Content/Start");
        Tap("Canvas/Difficulty/" + difficulty);
        Tap("Canvas/Job/" + job);
        Tap("Canvas/Decide");
        Assert.Equal("gamestart", Scene);
        Tap("Canvas/Start");
        Assert.Equal("main scene", Scene);
    }
}
