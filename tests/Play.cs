using System;
using System.IO;
using StandIn;
using UnityEngine;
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
}
