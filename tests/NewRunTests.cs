/*
 * Checks how a run starts from the title: a fresh player with the chosen job's stats and relic,
 * the removal of an earlier continue-save, and the locks on Hard and on the Tourist job.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class NewRunTests
{
    [Fact]
    public void ANewRunStartsAFreshPlayerWithTheJobsStarterAndClearsTheContinueSave()
    {
        var data = Play.Start();
        Directory.CreateDirectory(Path.Combine(data, "SaveData"));
        // A stale continue-save in the same data folder, which the new run must delete.
        File.WriteAllText(Path.Combine(data, "SaveData", "Continue.dat"), "old run");

        Play.NewRun("Normal", "Rogue", data);

        var player = Play.Player;
        Assert.Equal(20, player.GetHP());
        Assert.Equal(20, player.GetHPMax());
        Assert.Equal(5, player.GetAtk());
        Assert.Equal(1, player.GetDef());
        Assert.Equal(100, player.Money);
        Assert.Equal(Defs.JOB_TYPE.rogue, player.Job);
        Assert.Contains(player.CharacterRelics, r => r.GetID() == (int)Defs.RELICS.rogue);
        Assert.False(File.Exists(Path.Combine(data, "SaveData", "Continue.dat")));
        Assert.NotNull(GameHost.Find("Canvas/Dungeon"));
    }

    [Fact]
    public void HardAndTheTouristStayLockedUntilTheGameRecordsAClear()
    {
        Play.Start();
        Play.Tap("Canvas/PrivacyWindow/OK");
        Play.Tap("Canvas/Content/Start");
        Assert.Contains("Canvas/Difficulty/Hard [off]", GameHost.Look());
        Assert.Contains("Canvas/Job/Tourist [off]", GameHost.Look());

        PlayerPrefs.SetInt("GROVAL_CLEARED_NORMAL", 1);
        // Cancel and Start again, so the difficulty and job screen is built anew with the flag.
        Play.Tap("Canvas/Cancel");
        Play.Tap("Canvas/Content/Start");
        Assert.DoesNotContain("Canvas/Difficulty/Hard [off]", GameHost.Look());
        // A Normal clear alone does not unlock the Tourist.
        Assert.Contains("Canvas/Job/Tourist [off]", GameHost.Look());
    }
}
