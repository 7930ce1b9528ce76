/*
 * Checks the pause menu. Its Restart entry is labelled and behaves by difficulty and asks for
 * confirmation through a balloon, a tap elsewhere closes the menu, and Title leaves the run. The
 * restart theory saves an autosave and a continue-save at the start, then changes money and HP, so
 * cancelling and confirming can be told apart.
 */
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The pause menu.</summary>
public class MenuTests
{
    [Theory]
    [InlineData("Normal", "コンティニュー")]
    [InlineData("Hard", "リスタート")]
    public void TheMenuAsksFirstThenContinuesWithTheBonusOrRestarts(string difficulty, string label)
    {
        var data = Play.Start();
        PlayerPrefs.SetInt("GROVAL_CLEARED_NORMAL", 1);
        Play.NewRun(difficulty, "Warrior", data);
        var saves = GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>();
        saves.DoSave(SaveLoadManager.SaveDataType.autoSave);
        saves.DoSave(SaveLoadManager.SaveDataType.forContinue);   // a checkpoint at the start
        Play.Player.ChangeMoney(50);
        Play.Player.ChangeHP(-5, Defs.DAMAGE_TYPE.normal);

        Play.Tap("Canvas/MenuButton");
        Assert.Contains("text   Canvas/Menu/Window/Restart/Text: " + label, GameHost.Look());
        Play.Tap("Canvas/Menu/Window/Restart");
        Assert.Contains("text   Canvas/Balloon/No/Text: 考え直す", GameHost.Look());
        Play.Tap("Canvas/Balloon/No");
        Assert.Null(GameHost.Find("Canvas/Balloon"));
        // Cancelling leaves the run as it was: the 100 starting money plus 50.
        Assert.Equal(150, Play.Player.Money);

        Play.Tap("Canvas/MenuButton");
        Play.Tap("Canvas/Menu/Window/Restart");
        Play.Tap("Canvas/Balloon/Yes");
        Runtime.Wait(1f);
        Assert.Equal("main scene", Play.Scene);
        var player = Play.Player;
        // Confirming returns to the start checkpoint, with the money back at 100 and HP full.
        Assert.Equal(100, player.Money);
        bool normal = difficulty == "Normal";
        // Normal gives 3 HP, 1 ATK and 1 DEF more than Hard.
        Assert.Equal(normal ? 23 : 20, player.GetHPMax());
        Assert.Equal(player.GetHPMax(), player.GetHP());
        Assert.Equal(normal ? 6 : 5, player.GetAtk());
        Assert.Equal(normal ? 2 : 1, player.GetDef());
        // Afterwards an autosave file exists only on Normal.
        Assert.Equal(normal, File.Exists(SaveLoadManager.GetPath(SaveLoadManager.SaveDataType.autoSave)));
    }

    [Fact]
    public void ATapAnywhereClosesTheMenuAndTitleLeavesTheRun()
    {
        Play.NewRun();
        Play.Tap("Canvas/MenuButton");
        Assert.NotNull(GameHost.Find("Canvas/Menu/Window"));
        // A tap on any other object closes the menu.
        Play.Tap("Canvas/TopInfo/Money");
        Assert.Null(GameHost.Find("Canvas/Menu/Window"));

        Play.Tap("Canvas/MenuButton");
        Play.Tap("Canvas/Menu/Window/Title");
        Runtime.Wait(1f);
        Assert.Equal("title", Play.Scene);
    }
}
