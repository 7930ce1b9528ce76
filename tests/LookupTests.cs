/*
 * Checks that long presses and taps on relic, item, buff and reward buttons open balloons naming
 * the object. It also checks that the enemy info panel lists the enemy's attack patterns, and that
 * the map check from the reward window shows the dungeon and then goes back. Everything runs in
 * one seeded Normal run, with an item added and a fight started through the debug panel.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LookupTests
{
    [Fact]
    public void IconsInventoryRewardsAndTheEnemyShowWhatTheyAreAndTheMapCheckGoesBack()
    {
        Random.InitState(1);
        Play.NewRun();
        Play.Tap("Canvas/TipsUI/Window/Close");
        // A long press on the starting relic names it in the balloon.
        Runtime.Hold(GameHost.Find("Canvas/Relics/Content/RelicIcon(Clone)"));
        Runtime.Wait(1f);
        Assert.Contains("Canvas/Balloon/Text: 戦士の証", GameHost.Look());
        GameHost.Run("pick Canvas/Debug/Objects 11");
        Play.Tap("Canvas/Debug/Add");
        Runtime.Hold(GameHost.Find("Canvas/Inventory/ItemArea/ItemButton0"));
        Runtime.Wait(1f);
        Assert.Contains("Canvas/Balloon/Text: 力の薬", GameHost.Look());
        Play.Tap("Canvas/Balloon/No");

        GameHost.Run("pick Canvas/Debug/Enemies 3");
        Play.Tap("Canvas/Debug/Fight");
        // Using the item puts a buff icon on the player, which the next tap describes.
        Play.Tap("Canvas/Inventory/ItemArea/ItemButton0");
        Play.Tap("Canvas/PlayerBuffs/Content/BuffIcon(Clone)");
        Assert.Contains("Canvas/Balloon/Text: 攻撃力上昇", GameHost.Look());
        Play.Tap("Canvas/Balloon/No");

        Play.Tap("Canvas/Battle/Enemy/Info");
        var look = GameHost.Look();
        Assert.Contains("Canvas/Info/EnemyInfo(Clone)/Name: 炎の精霊", look);
        Assert.Contains("Canvas/Info/EnemyInfo(Clone)/Patterns/AttackPattern(Clone)@2/Additionals: 炎", look);
        var rows = GameHost.Find("Canvas/Info/EnemyInfo(Clone)/Patterns").transform.childCount;
        // One row for each attack pattern of the enemy in battle.
        Assert.Equal(Play.Managers<BattleManager>().GetEnemy().GetEnemyParameter().AttackPattern.Length, rows);
        Play.Tap("Canvas/Info/EnemyInfo(Clone)/Exit");
        Assert.Null(GameHost.Find("Canvas/Info/EnemyInfo(Clone)"));

        Play.Tap("Canvas/Battle/Fight");
        Play.Tap("Canvas/RewardUI/MapCheck");
        Assert.Null(GameHost.Find("Canvas/RewardUI"));
        Assert.NotNull(GameHost.Find("Canvas/Dungeon"));
        Play.Tap("Canvas/MapCheckBack");
        Assert.Null(GameHost.Find("Canvas/Dungeon"));
        // The first tap takes a status boost, leaving the item or skill button for the long press.
        Play.Tap("Canvas/RewardUI/RewardButton(Clone)");
        Runtime.Hold(GameHost.Find("Canvas/RewardUI/RewardButton(Clone)"));
        Runtime.Wait(1f);
        // The reward's name is read from its listing line, after ": ".
        var name = GameHost.Look().Split('\n').First(l => l.Contains("RewardButton(Clone)/Name: ")).Split(": ")[1];
        Assert.Contains("Canvas/Balloon/Text: " + name, GameHost.Look());
        Assert.Contains("Canvas/Balloon/Yes/Text: 取得", GameHost.Look());
    }
}
