/*
 * Checks sound routing across four effect channels, SoundChannel0 to 3, and two music channels,
 * SoundChannelBGM0 and 1. It covers which clip plays on which channel and how a fifth effect is
 * dropped when all four effect channels are busy. It also checks that music volume is the setting
 * times the cross-fade progress. Channels gathers a prefix's AudioSources in index order, and
 * Playing picks the one playing a named clip.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SoundTests
{
    /// <summary>
    /// Only the effect prefix has four channels; any other prefix is read as having two.
    /// </summary>
    static AudioSource[] Channels(string prefix) =>
        Enumerable.Range(0, prefix == "SoundChannel" ? 4 : 2).Select(i => GameObject.Find(prefix + i).GetComponent<AudioSource>()).ToArray();

    /// <summary>
    /// SingleOrDefault throws if two channels play the same clip, so a clip started twice fails the
    /// test.
    /// </summary>
    static AudioSource Playing(string prefix, string clip) => Channels(prefix).SingleOrDefault(s => s.isPlaying && s.clip.name == clip);

    [Fact]
    public void TheFieldMusicFollowsTheTitleAndAnAttackPlaysTheSword()
    {
        Play.NewRun();
        Play.Tap("Canvas/Debug/Fight");
        Assert.Equal(0.5f, Playing("SoundChannelBGM", "field").volume, 3);
        Assert.Null(Playing("SoundChannelBGM", "title"));

        Play.Tap("Canvas/Battle/Fight");
        Assert.Contains(Channels("SoundChannel"), s => s.clip?.name == "attack_sword");
    }

    [Fact]
    public void AFifthEffectWhileFourPlayIsDroppedAndTheLowestFreeChannelIsUsed()
    {
        Play.NewRun();
        Runtime.Wait(2f);
        var effects = new[] { ClipContainer.SE.heal, ClipContainer.SE.buff, ClipContainer.SE.dodge, ClipContainer.SE.purchase, ClipContainer.SE.fanfare };
        foreach (var se in effects) SoundManager.PlaySE(se);
        // The first four effects fill channels 0 to 3 in call order, and fanfare is on none of
        // them.
        Assert.Equal(new[] { "heal", "buff", "dodge", "purchase" }, Channels("SoundChannel").Select(s => s.clip.name));

        // After 1.1 s channel 0 is free, and the new effect goes to the lowest free channel.
        Runtime.Wait(1.1f);
        SoundManager.PlaySE(ClipContainer.SE.select);
        Assert.Equal("select", Channels("SoundChannel")[0].clip.name);
    }

    [Fact]
    public void TheChannelVolumeIsTheSettingTimesTheCrossFade()
    {
        Play.NewRun();
        GameEnvironment.SetValue(GameEnvironment.EnvID.volumeBGM, 8);
        SoundManager.UpdateBGMVolume();
        SoundManager.PlayBGM(ClipContainer.BGM.boss);
        Runtime.Frames(30);
        // The fade spans 120 frames, so after 30 frames the new clip is at 0.8 × 30/120 = 0.2 and
        // the old one at 0.8 × 90/120 = 0.6.
        Assert.Equal(0.8f * 30 / 120, Playing("SoundChannelBGM", "boss").volume, 3);
        Assert.Equal(0.8f * 90 / 120, Playing("SoundChannelBGM", "field").volume, 3);

        // After 130 frames, past the 120 of the fade, the new clip is at full volume and the old
        // one has stopped.
        Runtime.Frames(100);
        Assert.Equal(0.8f, Playing("SoundChannelBGM", "boss").volume, 3);
        Assert.Null(Playing("SoundChannelBGM", "field"));

        GameEnvironment.SetValue(GameEnvironment.EnvID.volumeSE, 3);
        SoundManager.UpdateSEVolume();
        // Setting 3 gives 0.3 on all four effect channels.
        Assert.All(Channels("SoundChannel"), s => Assert.Equal(0.3f, s.volume, 3));
    }
}
