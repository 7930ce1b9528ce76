/*
 * Drives runs into the player's death through the game host and checks the game-over result: the
 * record line naming the place and the cause, the enemy image, the retry label, the removal of the
 * autosave, sharing, and the Retry and Title buttons. Each test starts its own run with
 * Play.NewRun. It then lowers HP or adds an effect so that one turn or a few turns kill, and uses
 * FightToTheEnd to tap Fight until the result appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's death, the result it opens, and its buttons.</summary>
public class GameOverTests
{
    /// <summary>Taps Fight until the death animation has opened the result.</summary>
    static void FightToTheEnd()
    {
        // Up to ten rounds of one tap and one second each, stopping as soon as the result exists;
        // the assertion after the loop fails the test if ten were not enough.
        for (int i = 0; i < 10 && GameHost.Find("Canvas/GameOverResult") == null; i++)
        {
            Play.Tap("Canvas/Battle/Fight");
            Runtime.Wait(1f);
        }
        Assert.NotNull(GameHost.Find("Canvas/GameOverResult"));
    }

    [Fact]
    public void DeathOpensTheResultWithWhereAndByWhatClearsTheAutosaveAndSharesAndLeavesForTheTitle()
    {
        Play.NewRun();
        // Written before the fight so the later check that the file is gone shows that the death
        // removed it.
        Play.Saves.DoSave(SaveLoadManager.SaveDataType.autoSave);
        Play.Fight(34);                               // the hydra, a boss
        // A new Warrior run on Normal has 20 HP, so 19 damage leaves 1 and the hydra's first hit
        // kills.
        Play.Player.ChangeHP(-19, Defs.DAMAGE_TYPE.normal);
        var hydra = Play.Managers<BattleManager>().GetEnemy();
        // Read before the tap, since the record names the attack that killed.
        string attack = hydra.NextAttack.Name;
        Play.Tap("Canvas/Battle/Fight");
        Runtime.Wait(2f);

        Assert.Equal("《試練の洞窟》浅き洞 0部屋目にて、" + Environment.NewLine + "ヒドラの" + attack + "を受け死亡した",
            GameHost.Find("Canvas/GameOverResult/Record").GetComponent<Text>().text);
        Assert.Same(hydra.GetSprite(), GameHost.Find("Canvas/GameOverResult/EnemyImage").GetComponent<Image>().sprite);
        Assert.Equal("コンティニュー", Play.Text("Canvas/GameOverResult/Retry/Text"));
        Assert.False(File.Exists(SaveLoadManager.GetPath(SaveLoadManager.SaveDataType.autoSave)));

        var shared = Play.Printed(() => Play.Tap("Canvas/GameOverResult/Share"));
        Assert.Contains("[share] " + GameString.GAMEOVER_TWITTER, shared);
        // The image is a screenshot under the persistent data folder, named with fourteen digits.
        Assert.Matches(@"\[share\] image: " + System.Text.RegularExpressions.Regex.Escape(Application.persistentDataPath) + @"/ScreenShot\d{14}\.png", shared);

        Play.Tap("Canvas/GameOverResult/Title");
        Runtime.Wait(1f);
        Assert.Equal("title", Play.Scene);
        Assert.Null(GameHost.Find("Canvas/Content/Continue"));
    }

    [Theory]
    [InlineData(Defs.EFFECTS.poison, 1, 0, "スライムと戦闘中、毒によって死亡した")]
    [InlineData(Defs.EFFECTS.death, 2, 1, "スライムの死の刻印によって死亡した")]
    public void DeathByPoisonOrTheDeathMarkComesOnItsTurnAndIsWordedAsSuch(Defs.EFFECTS effect, int time, int turnsSurvived, string cause)
    {
        Play.NewRun();
        Play.Player.characterStatus.ChangeATK(-5);
        // ATK down by 5 and DEF up by 50, so neither side hurts the other and only the effect can
        // kill.
        Play.Player.characterStatus.ChangeDEF(50);
        Play.Fight(0);
        Play.Player.ChangeHP(-19, Defs.DAMAGE_TYPE.normal);
        Play.Player.AddSkillEffect(new Effect(effect, 0, time));
        // The death-mark row survives one Fight tap at 1 HP before the mark strikes; the poison
        // row needs no tap.
        for (int i = 0; i < turnsSurvived; i++) Play.Tap("Canvas/Battle/Fight");
        Assert.Equal(1, Play.Player.GetHP());
        FightToTheEnd();
        Assert.EndsWith(cause, GameHost.Find("Canvas/GameOverResult/Record").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData("Normal", "dummy,main scene", 23, 6, 2)]
    [InlineData("Hard", "main scene", 20, 5, 1)]
    public void RetryContinuesOnNormalWithABoostAndStartsAgainOnHard(string difficulty, string scenes, int hp, int atk, int def)
    {
        var data = Play.Start();
        // Hard can only be chosen once this flag is set.
        PlayerPrefs.SetInt("GROVAL_CLEARED_NORMAL", 1);
        Play.NewRun(difficulty, "Warrior", data);
        Play.Player.ChangeHP(-5, Defs.DAMAGE_TYPE.normal);
        // The continue-save holds the run 5 HP down, yet after Retry the asserts expect HP equal
        // to its max.
        Play.Saves.DoSave(SaveLoadManager.SaveDataType.forContinue);
        Play.Fight(34);
        Play.Player.ChangeHP(-14, Defs.DAMAGE_TYPE.normal);
        FightToTheEnd();
        Assert.Equal(difficulty == "Normal" ? "コンティニュー" : "もう一度", Play.Text("Canvas/GameOverResult/Retry/Text"));

        var loaded = new List<string>();
        // Subscribed only after the death, so the list holds just the scene loads that Retry
        // causes.
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        Play.Tap("Canvas/GameOverResult/Retry");
        Runtime.Wait(1f);
        Assert.Equal(scenes, string.Join(",", loaded));
        // The Normal row expects 3 HP, 1 ATK and 1 DEF more than the Hard row.
        Assert.Equal(hp, Play.Player.GetHP());
        Assert.Equal(hp, Play.Player.GetHPMax());
        Assert.Equal(atk, Play.Player.GetAtk());
        Assert.Equal(def, Play.Player.GetDef());
    }
}
