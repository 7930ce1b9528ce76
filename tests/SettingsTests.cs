/*
 * Drives the settings screen and its stored values through the game. The first test moves three
 * sliders and checks the shown value and the volumes set on the sound channels. It then starts a
 * second run on the same data path and checks that the sliders read back. The second test seeds
 * PlayerPrefs with one value and an older version stamp, then checks which values GetValue
 * returns. The theory checks whether Fight is usable again 0.7 s after a tap, with and without
 * acceleration.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so a wrong channel name
    /// throws here instead of failing an assertion.
    /// </summary>
    static float Volume(string channel) => GameObject.Find(channel).GetComponent<AudioSource>().volume;

    [Fact]
    public void TheSlidersShowSaveAndApplyTheSettingsAndARestartKeepsThem()
    {
        // Both runs share this one data path, which is what lets the second run see what the first
        // saved.
        var data = Play.NewDataPath();
        Play.NewRun(dataPath: data);
        Play.Tap("Canvas/ConfigButton");
        Assert.Contains("slider Canvas/Config/volumeSE = 5", GameHost.Look());
        GameHost.Run("slide Canvas/Config/volumeSE 2");
        GameHost.Run("slide Canvas/Config/volumeBGM 8");
        GameHost.Run("slide Canvas/Config/enableTips 0");
        Assert.Contains("text   Canvas/Config/volumeSE/Value: 2", GameHost.Look());
        // Slider value 2 becomes volume 0.2 on each of the four effect channels, compared to three
        // decimal places.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(0.2f, Volume("SoundChannel" + i), 3));
        // Only the music channel that is playing is checked; First throws if neither plays.
        var bgm = new[] { "SoundChannelBGM0", "SoundChannelBGM1" }.First(n => GameObject.Find(n).GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.8f, Volume(bgm), 3);
        Play.Tap("Canvas/Config/Close");

        Play.NewRun(dataPath: data);
        // The saved effect volume is already applied at start, before the settings screen opens.
        Assert.Equal(0.2f, Volume("SoundChannel0"), 3);
        Play.Tap("Canvas/ConfigButton");
        var look = GameHost.Look();
        Assert.Contains("slider Canvas/Config/volumeSE = 2", look);
        Assert.Contains("slider Canvas/Config/volumeBGM = 8", look);
        Assert.Contains("slider Canvas/Config/enableTips = 0", look);
    }

    [Fact]
    public void ANewVersionFillsInTheDefaultsOfMissingSettingsOnlyAndStampsItself()
    {
        Play.Start();
        // Removes every stored setting, keyed as ENVVAL plus the enum name, so only the two seeded
        // keys exist.
        foreach (GameEnvironment.EnvID id in Enum.GetValues(typeof(GameEnvironment.EnvID))) PlayerPrefs.DeleteKey("ENVVAL" + id);
        PlayerPrefs.SetInt("ENVVALvolumeBGM", 9);
        // With stamp 3, reading fills in defaults for the missing keys, keeps the stored BGM 9 and
        // raises the stamp to 4.
        PlayerPrefs.SetInt("ENVVER", 3);

        var values = Enum.GetValues(typeof(GameEnvironment.EnvID)).Cast<GameEnvironment.EnvID>().Select(GameEnvironment.GetValue);
        // tips, camera move, short push, simple regist UI, battle acceleration, BGM, SE, skip alert
        Assert.Equal(new[] { 1, 1, 1, 1, 0, 9, 5, 1 }, values);
        Assert.Equal(4, PlayerPrefs.GetInt("ENVVER"));
        // Once the stamp is current, a deleted key is not refilled, so GetValue gives 0 instead of
        // the default 5.
        PlayerPrefs.DeleteKey("ENVVALvolumeSE");
        Assert.Equal(0, GameEnvironment.GetValue(GameEnvironment.EnvID.volumeSE));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void TheBattleSpeedFollowsItsSetting(int accelerate)
    {
        // A fixed seed makes the chosen enemies and the battle play the same on each case.
        UnityEngine.Random.InitState(3);
        Play.NewRun();
        GameEnvironment.SetValue(GameEnvironment.EnvID.enableBattleAnimeAccel, accelerate);
        GameHost.Run("pick Canvas/Debug/Enemies 3");
        Play.Tap("Canvas/Debug/Fight");

        // A turn's animations take about 1.3 s, a third of that when accelerated.
        Runtime.Tap(GameHost.Find("Canvas/Battle/Fight"));
        // 0.7 s lies between about 0.43 s (1.3 / 3) and 1.3 s, so the button is back only when
        // accelerated.
        Runtime.Wait(0.7f);
        Assert.Equal(accelerate == 1, GameHost.Find("Canvas/Battle/Fight").GetComponent<UnityEngine.UI.Button>().interactable);
    }
}
