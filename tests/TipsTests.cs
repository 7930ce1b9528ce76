/*
 * Checks when the tips window appears. Tutorial tips, stored per data path, show only once, and
 * the reward tips show one after another. No tip shows with enableTips at 0. A dungeon walk
 * reaches the checkpoint and autosave tips at fixed rooms. Tip reads the window's text, and
 * CloseTip waits, checks the text, then closes the window.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class TipsTests
{
    static string Tip()
    {
        var window = GameHost.Find("Canvas/TipsUI/Window/Text");
        // Gives null when the window's text object is not found, which the tests read as no tip
        // shown.
        return window == null ? null : window.GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>The tip shown now starts with start (none when null); it is then closed.</summary>
    static void CloseTip(string start)
    {
        // Waits 1 s before reading, so a tip has had time to open.
        Runtime.Wait(1f);
        if (start == null) { Assert.Null(Tip()); return; }
        Assert.StartsWith(start, Tip());
        Play.Tap("Canvas/TipsUI/Window/Close");
    }

    [Fact]
    public void TheTutorialTipsShowOnceOnThisInstallAndTheMenuClosesThem()
    {
        var data = Play.NewDataPath();
        Play.NewRun(dataPath: data);
        Assert.StartsWith("左右のどちらかを選択", Tip());
        Play.Tap("Canvas/TipsUI/Window/Close");
        Assert.Null(Tip());

        GameHost.Run("pick Canvas/Debug/Enemies 3");
        Play.Tap("Canvas/Debug/Fight");
        Assert.StartsWith("モンスターが出現！", Tip());
        // The menu button also closes an open tip.
        Play.Tap("Canvas/MenuButton");
        Assert.Null(Tip());

        Play.NewRun(dataPath: data);
        // On the same data path, tips already seen stay hidden.
        Assert.Null(Tip());
    }

    [Theory]
    [InlineData(1, "モンスターを撃破すると", "装備とアイテムは二つまで")]
    [InlineData(0, null, null)]
    public void EachTipShowsOnceInItsTurnAndNoneWithTipsOff(int enableTips, string first, string second)
    {
        Play.NewRun();
        // Closes the opening tip, so the checks below start with no window open.
        Play.Tap("Canvas/TipsUI/Window/Close");
        GameEnvironment.SetValue(GameEnvironment.EnvID.enableTips, enableTips);

        TipsChecker.TipsCheckReward();
        CloseTip(first);
        // A second check shows the next reward tip, not the first one again.
        TipsChecker.TipsCheckReward();
        CloseTip(second);
        // A direct request shows nothing in both cases, and the stored flag equals the setting.
        TipsManager.ShowTips(TipsManager.TipsID.basic_reward);
        CloseTip(null);
        Assert.Equal(enableTips, PlayerPrefs.GetInt("TIPSbasic_reward"));
    }

    [Fact]
    public void TheFirstCheckpointShowsTheContinueTipAndTheAutosaveTipHasARoomOfItsOwn()
    {
        Walk.Strong("Normal", "Warrior");
        var dungeon = Play.Managers<DungeonManager>();
        int midBoss = Resources.Load<DungeonData>("DungeonData").DungeonParameterList[0].LevelParameters[0].BossParameters[0].Position;
        Walk.Until("難易度Normalではコンティニューが可能");
        // The continue tip comes in the room just after the first level's first boss.
        Assert.Equal(midBoss + 1, dungeon.DungeonPosition);
        Walk.Until("ゲームは一部屋ごとにオートセーブされる");
        // The autosave tip comes in room 8.
        Assert.Equal(8, dungeon.DungeonPosition);
    }
}
