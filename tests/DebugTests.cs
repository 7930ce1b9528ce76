/*
 * Drives the debug panel through command lines run by GameHost.Run. It adds an object, fights a
 * chosen enemy, heals to full, saves and loads, and starts a random event. Option finds a dropdown
 * entry by its text and returns -1 when none matches.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugTests
{
    static int Option(string dropdown, string name) =>
        GameHost.Find("Canvas/Debug/" + dropdown).GetComponent<Dropdown>().options.FindIndex(o => o.text == name);

    [Fact]
    public void TheDebugPanelsGiveAnyObjectFightAnyEnemyHealToFullAndStartAnEvent()
    {
        Play.Start();
        UnityEngine.Random.InitState(3);
        // as a command file would: the pick comes right after the main scene loads
        foreach (var line in new[] { "tap Canvas/PrivacyWindow/OK", "tap Canvas/Content/Start", "tap Canvas/Job/Warrior", "tap Canvas/Decide",
            "tap Canvas/Start", "pick Canvas/Debug/Enemies 44" })
            GameHost.Run(line);
        Assert.Contains("pick   Canvas/Debug/Enemies = 44 (魔王ダ・ムール)", GameHost.Look());
        // The object dropdown holds one entry for each item, skill, relic and equip in the data.
        Assert.Equal(Resources.Load<ItemData>("ItemData").ItemParameterList.Count + Resources.Load<SkillData>("SkillData").SkillParameterList.Count
            + Resources.Load<RelicData>("RelicData").RelicParameterList.Count + Resources.Load<EquipData>("EquipData").EquipParameterList.Count,
            GameHost.Find("Canvas/Debug/Objects").GetComponent<Dropdown>().options.Count);
        Assert.Contains("text   Canvas/Debug/Memory: " + SystemInfo.systemMemorySize, GameHost.Look());

        GameHost.Run("pick Canvas/Debug/Objects " + Option("Objects", "鋼の剣"));
        Play.Tap("Canvas/Debug/Add");
        Assert.Contains("Canvas/Inventory/EquipArea/EquipButton0/Text: 鋼の剣", GameHost.Look());

        Play.Tap("Canvas/Debug/Save");
        Play.Tap("Canvas/Debug/Fight");
        Assert.Equal("魔王ダ・ムール", Play.Managers<BattleManager>().GetEnemy().Name);
        Play.Tap("Canvas/Battle/Fight");
        // One Fight against this enemy must hurt the warrior without killing them.
        Assert.InRange(Play.Player.GetHP(), 1, 19);
        Play.Tap("Canvas/Debug/Full");
        Assert.Equal((999, 999), (Play.Player.GetHP(), Play.Player.GetHPMax()));

        // Load brings back the state saved before the fight, undoing the full heal's 999.
        Play.Tap("Canvas/Debug/Load");
        Assert.Equal((20, 20), (Play.Player.GetHP(), Play.Player.GetHPMax()));

        Play.Tap("Canvas/Debug/RandomEvent");
        Assert.Contains("text   Canvas/EventUI/Window/Title: ", GameHost.Look());
    }
}
