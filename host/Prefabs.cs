using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The prefabs the scripts load or instantiate, built as the editor would have saved them.
/// </summary>
public static partial class Prefabs
{
    public static void Register()
    {
        Runtime.RegisterPrefab("AudioClips", Runtime.Prefab("AudioClips", AudioClips));
    }

    /// <summary>Blank clips, one per member of ClipContainer's enums (sound cannot be had here).</summary>
    static void AudioClips(GameObject root)
    {
        var container = root.AddComponent<ClipContainer>();
        container.Set("clipsSE", Enum.GetNames(typeof(ClipContainer.SE)).Select(n => new AudioClip(n, 1f)).ToArray());
        container.Set("clipsBGM", Enum.GetNames(typeof(ClipContainer.BGM)).Select(n => new AudioClip(n, 60f)).ToArray());
    }
}
