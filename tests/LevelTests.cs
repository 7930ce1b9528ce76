/*
 * Plays whole levels through the UI to check how levels end, the boss information, the Normal
 * ending and statistics screens, and the three-level Hard run. Walk.Strong starts a seeded run
 * with a much stronger player. Walk.Until then reads the host's screen listing once a second and
 * taps the enabled button with the highest priority until the wanted text appears. Tests stop the
 * walk at a named screen, act on it directly, and check scenes, labels, save files, PlayerPrefs
 * flags and StatisticsManager data.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Plays rooms as a player in a hurry would: first choice, Fight, skip rewards, leave shops.</summary>
public static class Walk
{
    /// <summary>
    /// Priority order for Until: each pattern is matched whole against the enabled button paths,
    /// and the first pattern with any match wins. Closing tips, confirming and event choices
    /// therefore come before fighting, and moving to the next room comes last.
    /// </summary>
    static readonly string[] Order = { @"Canvas/TipsUI/Window/Close", @"Canvas/Info/.*/Exit", @"Canvas/Balloon/Yes", @"Canvas/EventUI/Window/Choice\d",
        @"Canvas/RewardUI/Skip", @"Canvas/Battle/Fight", @"Canvas/ShopUI/Leave", @"Canvas/Dungeon/[^/]*" };

    /// <summary>A new run whose player wins every fight quickly.</summary>
    public static string Strong(string difficulty, string job, string data = null)
    {
        // Seeded with the name's length, 6 for Normal and 4 for Hard, so each difficulty replays
        // the same dungeon.
        UnityEngine.Random.InitState(difficulty.Length);
        data = data ?? Play.Start();
        // Hard is selectable only once Normal is recorded as cleared.
        if (difficulty == "Hard") PlayerPrefs.SetInt("GROVAL_CLEARED_NORMAL", 1);
        Play.NewRun(difficulty, job, data);
        Play.Tap("Canvas/Debug/Full");
        // The 40 extra ATK is what lets the walk win its fights quickly.
        Play.Player.characterStatus.ChangeATK(40);
        return data;
    }

    /// <summary>Walks until the screen shows the text; returns that screen.</summary>
    public static string Until(string text)
    {
        // Gives up after 300 one-second steps, or as soon as the scene is no longer the main
        // scene, for example after a death or at the ending.
        for (int i = 0; i < 300 && Play.Scene == "main scene"; i++)
        {
            var look = GameHost.Look();
            if (look.Contains(text)) return look;
            // Button lines in the listing start with "button " (7 characters, stripped here), and
            // disabled buttons end with " [off]".
            var open = look.Split('\n').Where(l => l.StartsWith("button ") && !l.EndsWith(" [off]")).Select(l => l.Substring(7)).ToList();
            // A shown touch guide waits for a tap on the touch screen, so it goes ahead of the
            // Order list; when nothing matches, the step only waits.
            var tap = look.Contains("Canvas/TouchGuide/Text") ? "Canvas/TouchScreen" : Order.Select(o => open.FirstOrDefault(p => Regex.IsMatch(p, "^" + o + "$"))).FirstOrDefault(p => p != null);
            if (tap != null) Runtime.Tap(GameHost.Find(tap));
            Runtime.Wait(1f);
        }
        throw new Xunit.Sdk.XunitException("the walk did not reach " + text);
    }
}

public class LevelTests
{
    [Fact]
    public void TheBossEndsTheLevelWithTheVictoryEventThenTheNextLevelBegins()
    {
        var data = Walk.Strong("Normal", "Warrior");
        var dungeon = Play.Managers<DungeonManager>();
        // The walk stops at the boss victory event, which sits one past the level's rooms: RoomNum
        // + 1.
        Walk.Until("Title: 斃れる階層の主");
        Assert.Equal(Resources.Load<DungeonData>("DungeonData").DungeonParameterList[0].LevelParameters[0].RoomNum + 1, dungeon.DungeonPosition);
        var player = Play.Player;
        // Damaged first, so the check after the first choice shows that the event refills HP to
        // max.
        player.ChangeHP(-50, Defs.DAMAGE_TYPE.gameEvent);
        player.eventFlags.Add(Defs.EVENT_FLAG.know_boss_info);

        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal(player.GetHPMax(), player.GetHP());
        Assert.Equal(3, GameHost.Look().Split('\n').Count(l => l.StartsWith("button Canvas/RewardUI/RewardButton")));
        Play.Tap("Canvas/RewardUI/Skip");
        // Confirms the skip alert with Runtime.Tap, which has none of Play.Tap's settle wait, then
        // allows a fixed 1.5 s for the level change.
        Runtime.Tap(GameHost.Find("Canvas/Balloon/Yes"));
        Runtime.Wait(1.5f);

        Assert.Equal("第二階層", GameHost.Find("Canvas/Effects/LevelLabel(Clone)/Floor").GetComponent<Text>().text);
        Assert.Equal("獣の巣", GameHost.Find("Canvas/TopInfo/Level").GetComponent<Text>().text);
        Assert.Equal(new Color(0.7f, 0.8f, 1f), GameObject.Find("Directional Light").GetComponent<Light>().color);
        Assert.Equal((1, 0), (dungeon.DungeonLevel, dungeon.DungeonPosition));
        // The boss-info flag from the first level does not carry into the second.
        Assert.DoesNotContain(Defs.EVENT_FLAG.know_boss_info, player.eventFlags);
        Assert.Contains(GameHost.Look().Split('\n'), l => l.StartsWith("button Canvas/Dungeon/") && !l.EndsWith("[off]"));
        Assert.True(File.Exists(Path.Combine(data, "SaveData", "Continue.dat")));
        Assert.True(File.Exists(Path.Combine(data, "SaveData", "AutoSave.dat")));
    }

    [Fact]
    public void TheInformationRoomAndTheBossInfoButtonNameTheBossPlacedAtTheEnd()
    {
        UnityEngine.Random.InitState(8);
        Play.NewRun();
        var dungeon = Play.Managers<DungeonManager>();
        var level = Resources.Load<DungeonData>("DungeonData").DungeonParameterList[0].LevelParameters[0];
        // Creating the room at position RoomNum gives only enemy events, all sharing one name: the
        // boss.
        var boss = DungeonCreater.Create(0, 0, 0, level.RoomNum, 2).Cast<DungeonEventEnemy>().Select(e => e.enemy.Name).Distinct().Single();
        var candidates = level.BossParameters.Single(b => b.Position == level.RoomNum).EnemyCandidate;
        // The placed boss is the candidate at BossID modulo 3 in the boss entry whose position is
        // RoomNum.
        Assert.Equal(Play.Managers<EnemyManager>().GetData(candidates[dungeon.BossID % 3]).Name, boss);
        // The room at InfomationFloor holds the information event as its second entry.
        var info = DungeonCreater.Create(0, 0, 0, level.InfomationFloor, 2)[1] as DungeonEventRandom;
        Assert.Equal(Defs.RANDOM_EVENT_ID.Infomation, info.RandomEventID);
        // There is no boss-info button until the information room has been visited.
        Assert.Null(GameHost.Find("Canvas/BossInfo/Button"));

        Play.Tap("Canvas/TipsUI/Window/Close");
        // Runs the event on the player directly instead of walking to it.
        info.DoEvent(Play.Player);
        Runtime.Wait(1f);
        Assert.Contains("Title: 情報屋", GameHost.Look());
        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal(boss, GameHost.Find("Canvas/Info/EnemyInfo(Clone)/Name").GetComponent<Text>().text);
        Assert.NotNull(GameHost.Find("Canvas/Info/EnemyInfo(Clone)/Patterns/AttackPattern(Clone)/Name"));
        Play.Tap("Canvas/Info/EnemyInfo(Clone)/Exit");
        Assert.Null(GameHost.Find("Canvas/Info/EnemyInfo(Clone)"));

        // After the visit, the boss-info button opens the same boss description.
        Play.Tap("Canvas/BossInfo/Button");
        Assert.Equal(boss, GameHost.Find("Canvas/Info/EnemyInfo(Clone)/Name").GetComponent<Text>().text);
    }

    [Fact]
    public void ClearingNormalRecordsItAndTheEndingLeadsToTheRunsStatistics()
    {
        var data = Walk.Strong("Normal", "Rogue");
        Walk.Until("Title: 勝利！");
        // Normal ends after its second level, index 1.
        Assert.Equal(1, Play.Managers<DungeonManager>().DungeonLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("GROVAL_CLEARED_NORMAL"));
        Assert.False(PlayerPrefs.HasKey("GROVAL_CLEARED_HARD"));
        Assert.False(File.Exists(Path.Combine(data, "SaveData", "AutoSave.dat")));
        var stats = StatisticsManager.GetStatisticsData();
        // Taken before leaving, so the stats screen can be shown to carry the same time.
        float time = stats.gameTime;

        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal("ending", Play.Scene);
        var text = GameHost.Find("Canvas/EndingText").GetComponent<Text>();
        // The ending text fades in to alpha 0.8 within about four seconds, and the Stats button
        // appears only after that.
        Assert.True(text.color.a < 0.8f);
        Assert.Null(GameHost.Find("Canvas/Buttons/Stats"));
        Runtime.Wait(4f);
        Assert.Equal(0.8f, text.color.a, 3);
        Play.Tap("Canvas/Buttons/Stats");
        Runtime.Wait(0.5f);

        Assert.Equal("stats", Play.Scene);
        Func<string, string> shown = n => GameHost.Find("Canvas/" + n).GetComponent<Text>().text;
        Assert.Equal(time, stats.gameTime);
        // The Rogue shows as 盗賊, and the time uses the game's own formatting.
        Assert.Equal(("Normal", "盗賊", GameString.GetTimeText(time)), (shown("difficulty"), shown("job"), shown("time")));
        Assert.True(stats.enemyDefeated >= 2 && stats.damageDealed > 0 && stats.goldEarned > 0);
        // Labels pair with the statistics in order; several names differ, such as turns for
        // battleTurnPassed and moneyEarned for goldEarned.
        Assert.Equal(new[] { stats.enemyDefeated, stats.damageDealed, stats.damageTaken, stats.battleTurnPassed, stats.blockedDamage, stats.goldEarned, stats.goldUsed }.Select(v => v.ToString()),
            new[] { "enemyDefeated", "damageDealed", "damageTaken", "turns", "damageBlocked", "moneyEarned", "moneyUsed" }.Select(shown));

        var shared = Play.Printed(() => Play.Tap("Canvas/Share"));
        Assert.Contains(GameString.GAMEOVER_TWITTER, shared);
        Assert.Contains(".png", shared);

        Play.Tap("Canvas/Return");
        Runtime.Wait(0.5f);
        // Return comes back to an ending that is already faded in, with Stats available at once.
        Assert.Equal("ending", Play.Scene);
        Assert.Equal(0.8f, GameHost.Find("Canvas/EndingText").GetComponent<Text>().color.a, 3);
        Assert.NotNull(GameHost.Find("Canvas/Buttons/Stats"));
    }

    [Fact]
    public void HardTakesThreeLevelsWithAnAdOnTheSecondChangeAndRecordsItsOwnClear()
    {
        Walk.Strong("Hard", "Priest");
        // No interstitial on the first level change; one is printed on the second.
        Assert.DoesNotContain("interstitial", Play.Printed(() => Walk.Until("Level: 獣の巣")));
        Assert.Contains("interstitial", Play.Printed(() => Walk.Until("Level: 魔王の間")));
        Walk.Until("Title: 勝利！");
        Assert.Equal(1, PlayerPrefs.GetInt("GROVAL_CLEARED_HARD"));

        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal("ending", Play.Scene);
        Assert.NotNull(GameHost.Find("Canvas/Buttons/Stats"));
    }
}
