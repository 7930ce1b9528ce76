/*
 * Checks when the autosave and the continue-save are written and removed, that Continue after a
 * restart restores what the player sees, and that DoLoad refuses a save of another version. Run()
 * keeps the listing lines for the top info, player panel, inventory and path buttons, so a
 * snapshot taken before saving can be compared with one taken after loading. FinishRoom taps
 * fights, rewards and first choices until none is left. Saves live in the data folder, so
 * Play.Start on the same folder finds them.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The autosave and the continue-save.</summary>
public class SaveTests
{
    static bool Saved(SaveLoadManager.SaveDataType type) => File.Exists(SaveLoadManager.GetPath(type));

    /// <summary>What the player sees of the run: top line, own panel, inventory and the path buttons.</summary>
    static string[] Run() => GameHost.Look().Split('\n').Where(l => Regex.IsMatch(l, @"Canvas/(TopInfo|Player|Inventory|Dungeon)/")).ToArray();

    /// <summary>Fights, and takes the rewards, until the room is over.</summary>
    static void FinishRoom()
    {
        // At most 20 taps; returns as soon as no fight, reward or event choice is on screen.
        for (int i = 0; i < 20; i++)
        {
            var next = new[] { "Canvas/Battle/Fight", "Canvas/RewardUI/RewardButton(Clone)", "Canvas/EventUI/Window/Choice0" }.FirstOrDefault(p => GameHost.Find(p) != null);
            if (next == null) return;
            Play.Tap(next);
        }
    }

    [Fact]
    public void AFinishedRoomIsAutosavedAndContinueAfterARestartRestoresTheRun()
    {
        // The folder is kept so that the restart below reuses the same saves.
        var data = Play.NewDataPath();
        Play.NewRun("Normal", "Warrior", data);
        Random.InitState(4);
        // Reloading after seeding builds the dungeon from that seed.
        SceneManager.LoadScene("main scene");   // a dungeon of known rooms: a slime at the front left
        Runtime.Wait(1f);
        GameHost.Run("pick Canvas/Debug/Objects 35");   // 渾身斬り
        Play.Tap("Canvas/Debug/Add");
        GameHost.Run("pick Canvas/Debug/Objects 76");   // 不死鳥の羽, already spent
        Play.Tap("Canvas/Debug/Add");
        // Marks the relic just added as used, to check that this state survives the save.
        Play.Player.CharacterRelics.Last().SetUsed();
        Play.Player.eventFlags.Add(Defs.EVENT_FLAG.know_boss_info);

        Play.Tap("Canvas/Dungeon/EnemyButton(Clone)");
        // Uses the skill, leaving 2 of its 3 uses, as checked below.
        Play.Tap("Canvas/Inventory/SkillArea/SkillButton0");
        FinishRoom();
        Assert.True(Saved(SaveLoadManager.SaveDataType.autoSave));
        var seen = Run();
        Assert.Contains("text   Canvas/TopInfo/Room: 1", seen);
        Assert.Contains("text   Canvas/Inventory/SkillArea/SkillButton0/Uses: 2/3", seen);
        int dealt = StatisticsManager.GetStatisticsData().damageDealed;

        // Starts the game again on the same data folder, as after quitting.
        Play.Start(data);
        Play.Tap("Canvas/Content/Continue");
        Runtime.Wait(1f);
        Assert.Equal("main scene", Play.Scene);
        Assert.Equal(seen, Run());
        Assert.Equal(new[] { true, false }, Play.Player.CharacterRelics.Select(r => r.RemainEffect));   // the warrior's own, the spent one
        Assert.Contains(Defs.EVENT_FLAG.know_boss_info, Play.Player.eventFlags);
        Assert.Equal(1, StatisticsManager.GetStatisticsData().enemyDefeated);
        Assert.Equal(dealt, StatisticsManager.GetStatisticsData().damageDealed);
    }

    [Fact]
    public void ALevelChangeWritesBothSavesAndTheGameClearDropsTheAutosave()
    {
        Play.NewRun();
        var dungeon = Play.Managers<DungeonManager>();
        var levels = Resources.Load<DungeonData>("DungeonData").DungeonParameterList[0].LevelParameters;
        int midBoss = levels[0].BossParameters.Min(b => b.Position);
        while (dungeon.DungeonPosition <= midBoss) dungeon.OnMove(DungeonManager.DungeonMoveType.left);
        Play.Managers<GameManager>().EnterMoveState();   // the room after the mid-boss is the checkpoint
        Assert.True(Saved(SaveLoadManager.SaveDataType.forContinue));
        // Cleared so that the check after the level change shows the change wrote it anew.
        Play.Saves.ClearSaveData(SaveLoadManager.SaveDataType.forContinue);
        for (int level = 0; level < 2; level++)
        {
            while (dungeon.DungeonPosition <= levels[level].RoomNum) dungeon.OnMove(DungeonManager.DungeonMoveType.left);
            Play.Managers<GameManager>().EnterMoveState();   // the level's boss is beaten
            // On the second level the boss ends the game, so the loop stops before finishing that
            // room.
            if (level == 1) break;
            FinishRoom();
            // Three seconds for the level change to play out.
            Runtime.Wait(3f);
            Assert.Equal(1, dungeon.DungeonLevel);
            Assert.True(Saved(SaveLoadManager.SaveDataType.autoSave));
            Assert.True(Saved(SaveLoadManager.SaveDataType.forContinue));
        }
        // After the clear the autosave is gone, while the continue-save written at the level
        // change remains.
        Assert.False(Saved(SaveLoadManager.SaveDataType.autoSave));
        Assert.True(Saved(SaveLoadManager.SaveDataType.forContinue));
    }

    [Theory]
    [InlineData(0, true, 100)]
    [InlineData(1, false, 150)]
    public void ASaveOfAnotherVersionIsRefused(int versionOffset, bool loads, int money)
    {
        Play.NewRun();
        var formatter = new BinaryFormatter();
        using (var file = File.Create(SaveLoadManager.GetPath()))
        {
            // The file begins with the current version plus the offset, followed by the player,
            // dungeon and statistics data; the row with offset 0 expects DoLoad to read this back.
            formatter.Serialize(file, SaveLoadManager.version + versionOffset);
            Play.Managers<PlayerManager>().Save(formatter, file);
            Play.Managers<DungeonManager>().Save(formatter, file);
            GameObject.Find("StatisticsManager").GetComponent<StatisticsManager>().Save(formatter, file);
        }
        // Money goes up to 150 after the save, so 100 after loading shows the save was used and
        // 150 shows it was refused.
        Play.Player.ChangeMoney(50);

        Assert.Equal(loads, Play.Saves.DoLoad());
        Assert.Equal(money, Play.Player.Money);
    }
}
