/*
 * Exercises the reward window after battles and treasure, and the random draws that fill it. The
 * UI tests open the window by fighting, or by running a treasure event built from chosen objects,
 * then take, replace and skip rewards. The draw tests call RewardFunc and RandomFunc directly many
 * times under a fixed seed and check each result against allowed values or ranges.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The reward window after a battle and from treasure, and the draws behind it.</summary>
public class RewardTests
{
    /// <summary>
    /// Runs a treasure event offering exactly the given objects to the current player.
    /// </summary>
    static void OpenTreasure(params PlayerObj[] objs) => new DungeonEventTreasure(objs.ToList()).DoEvent(Play.Player);

    [Fact]
    public void AfterABattleTheWindowOffersStatusBoostsThenAnItemOrSkillThatMayReplaceAnOwnedOne()
    {
        Play.NewRun("Normal", "Rogue");
        // Seeded after NewRun, so starting the run does not shift the draws.
        Random.InitState(5);
        var pom = Play.Managers<PlayerObjManager>();
        var items = Resources.Load<ItemData>("ItemData").ItemParameterList;
        var skills = Resources.Load<SkillData>("SkillData").SkillParameterList;
        // Two items and four skills fill both kinds, so any item or skill reward has to replace an
        // owned one.
        for (int i = 0; i < 2; i++) pom.Add(new Item(items[i]));
        for (int i = 0; i < 4; i++) pom.Add(new Skill(skills[i]));

        Play.Tap("Canvas/Debug/Fight");
        // Up to ten Fight taps, stopping once the battle is over and the Fight button is gone.
        for (int i = 0; i < 10 && GameHost.Find("Canvas/Battle/Fight") != null; i++) Play.Tap("Canvas/Battle/Fight");

        const string first = "Canvas/RewardUI/RewardButton(Clone)";
        // A third reward button exists.
        Assert.NotNull(GameHost.Find(first + "@3"));
        int hp = int.Parse(Play.Text(first + "/Status/HP")), atk = int.Parse(Play.Text(first + "/Status/ATK")), def = int.Parse(Play.Text(first + "/Status/DEF"));
        Play.Tap(first);
        // A Rogue starts with 20 HP max, 5 ATK and 1 DEF, so the boost shown on the button adds
        // straight to those.
        Assert.Equal((20 + hp, 5 + atk, 1 + def), (Play.Player.GetHPMax(), Play.Player.GetAtk(), Play.Player.GetDef()));

        // The item or skill: a long press describes it, "取得" takes it; its kind is full, so an owned one must go.
        Assert.Null(GameHost.Find(first + "@2"));
        string name = Play.Text(first + "/Name");
        GameHost.Run("hold " + first);
        Assert.Contains(name, Play.Text("Canvas/Balloon/Text"));
        Assert.Equal("取得", Play.Text("Canvas/Balloon/Yes/Text"));
        Play.Tap("Canvas/Balloon/Yes");
        // The guide mentions アイテム for an item; otherwise the reward is a skill and the skill slot
        // is used.
        string guide = Play.Text("Canvas/TouchGuide/Text");
        string slot = guide.Contains("アイテム") ? "Canvas/Inventory/ItemArea/ItemButton0" : "Canvas/Inventory/SkillArea/SkillButton0";
        string owned = Play.Text(slot + "/Text");

        // A tap on the touch screen cancels the swap: the reward is still offered and the slot
        // keeps what it held.
        Play.Tap("Canvas/TouchScreen");
        Assert.Null(GameHost.Find("Canvas/TouchScreen"));
        Assert.NotNull(GameHost.Find(first));
        Assert.Equal(owned, Play.Text(slot + "/Text"));

        // Tapping the reward and then a slot replaces that slot's object and closes the window,
        // with moving allowed again.
        Play.Tap(first);
        Play.Tap(slot);
        Assert.Equal(name, Play.Text(slot + "/Text"));
        Assert.Null(GameHost.Find("Canvas/RewardUI"));
        Assert.NotNull(GameHost.Find("Canvas/Dungeon"));
        Assert.True(Play.Managers<GameManager>().IsAllowMoveButton());
    }

    [Fact]
    public void ATreasureRelicIsAppliedAndJoinsTheRelicIcons()
    {
        Play.NewRun("Normal", "Rogue");
        var relics = Resources.Load<RelicData>("RelicData").RelicParameterList;
        // The relic comes first and has no rare frame; the skill comes second and has one.
        OpenTreasure(new Relic(relics[(int)Defs.RELICS.hpUp]), new Skill(Resources.Load<SkillData>("SkillData").SkillParameterList[7]));
        Assert.Null(GameHost.Find("Canvas/RewardUI/RewardButton(Clone)/RareFrame"));
        Assert.NotNull(GameHost.Find("Canvas/RewardUI/RewardButton(Clone)@2/RareFrame"));

        Play.Tap("Canvas/RewardUI/RewardButton(Clone)");

        // The relic raises HP and max HP from 20 to 30, and a second relic icon joins the Rogue's
        // own. Taking one reward closes the window even though the skill was still offered.
        Assert.Equal((30, 30), (Play.Player.GetHP(), Play.Player.GetHPMax()));
        Assert.NotNull(GameHost.Find("Canvas/Relics/Content/RelicIcon(Clone)@2"));
        Assert.Null(GameHost.Find("Canvas/RewardUI"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SkipAsksFirstUnlessTheSkipAlertIsOff(bool alert)
    {
        Play.NewRun("Normal", "Rogue");
        if (!alert)
        {
            Play.Tap("Canvas/ConfigButton");
            // Setting the slider to 0 turns the skip alert off.
            GameHost.Run("slide Canvas/Config/enableAlertOnSkip 0");
            Play.Tap("Canvas/Config/Close");
        }
        OpenTreasure(new Item(Resources.Load<ItemData>("ItemData").ItemParameterList[0]));

        Play.Tap("Canvas/RewardUI/Skip");
        if (alert)
        {
            Assert.Contains("スキップします", Play.Text("Canvas/Balloon/Text"));
            Assert.NotNull(GameHost.Find("Canvas/RewardUI"));
            Play.Tap("Canvas/Balloon/Yes");
        }

        Assert.Null(GameHost.Find("Canvas/RewardUI"));
        // The skipped item was not taken, so the first item slot stays empty.
        Assert.False(Play.Player.GetItem(0).IsValid());
    }

    static List<(int hp, int atk, int def, bool rare)> Rolls(int rank, Defs.ENEMY_STATUS_CHANGE_TYPE type, Defs.RARITY rarity, int basicRank)
    {
        // Turns each status change, in drawn order, into HP, ATK, DEF and a rare mark; the tests
        // treat the three entries as the HP, ATK and DEF slots.
        return RewardFunc.GetRewardStatusChange(rank, type, rarity, basicRank).Cast<StatusChange>()
            .Select(s => (s.statusData.HPMax, s.statusData.ATK, s.statusData.DEF, s.GetRarity() == Defs.RARITY.Rare)).ToList();
    }

    [Theory]
    [InlineData(1, Defs.ENEMY_STATUS_CHANGE_TYPE.Offensive, 0, 7, 1, 1)]
    [InlineData(3, Defs.ENEMY_STATUS_CHANGE_TYPE.Balanced, 1, 11, 2, 2)]
    public void RankOneAndBalancedEnemiesGiveThePlainBaseBoosts(int rank, Defs.ENEMY_STATUS_CHANGE_TYPE type, int basicRank, int hp, int atk, int def)
    {
        Play.NewRun("Normal", "Rogue");
        Random.InitState(1);
        // Fifty draws, each of which must equal the plain boosts: 7/1/1 at rank 1 and 11/2/2 at
        // rank 3.
        for (int i = 0; i < 50; i++)
            Assert.Equal(new[] { (hp, 0, 0, false), (0, atk, 0, false), (0, 0, def, false) }, Rolls(rank, type, Defs.RARITY.Special, basicRank));
    }

    [Fact]
    public void OtherEnemiesTradeTowardTheirTypeAndARankAboveTheLevelForcesARare()
    {
        Play.NewRun("Normal", "Rogue");
        Random.InitState(2);
        // Rank 2 (HP 9 ATK 2 DEF 1, additional 4 1 1), offensive: the other slots trade a step or two toward ATK.
        var allowed = new[]
        {
            new[] { (9, 0, 0, false), (-4, 3, 0, false), (-8, 4, 0, false) },
            new[] { (0, 2, 0, false), (0, 4, 0, true) },
            new[] { (0, 0, 1, false), (0, 3, -1, false), (0, 4, -2, false) },
        };
        var seen = new HashSet<(int, int, int, bool)>();
        // Across 300 draws each slot must stay within its allowed values, and all eight values (3
        // + 2 + 3) must appear at least once.
        for (int n = 0; n < 300; n++)
        {
            var rolls = Rolls(2, Defs.ENEMY_STATUS_CHANGE_TYPE.Offensive, Defs.RARITY.Common, 2);
            for (int i = 0; i < 3; i++) Assert.Contains(rolls[i], allowed[i]);
            seen.UnionWith(rolls);
        }
        Assert.Equal(allowed.Sum(a => a.Length), seen.Count);

        // Each rare is the base plus twice the additional: 9 + 2×4 = 17 HP, 2 + 2×1 = 4 ATK, 1 +
        // 2×1 = 3 DEF.
        var rares = new[] { (17, 0, 0, true), (0, 4, 0, true), (0, 0, 3, true) };
        for (int n = 0; n < 100; n++)
        {
            // A basicRank of 1, below rank 2, makes every draw contain at least one rare.
            var rolls = Rolls(2, Defs.ENEMY_STATUS_CHANGE_TYPE.Offensive, Defs.RARITY.Common, 1);
            Assert.Contains(rolls, r => r.rare);
            for (int i = 0; i < 3; i++) Assert.True(!rolls[i].rare || rolls[i] == rares[i]);
        }
    }

    [Fact]
    public void DrawsAreWeightedByRarityFallBackToLowerRanksAndRelicsComeOnlyFromTreasure()
    {
        Play.NewRun("Normal", "Rogue");
        Random.InitState(3);
        // Rank 1 skills: three Common (10 each) and one UnCommon (5): about 1 in 7.
        int uncommon = Enumerable.Range(0, 3500).Count(_ => RandomFunc.GetRandomSkill(1).GetRarity() == Defs.RARITY.UnCommon);
        // 3500 draws at 1 in 7 give about 500; the range allows 120 either way.
        Assert.InRange(uncommon, 380, 620);

        Assert.Equal("メガポーション", RandomFunc.GetRandomItem(9).GetName());
        Assert.Contains(RandomFunc.GetRandomEquip(8).GetName(), new[] { "勇者の剣", "勇者の盾" });
        // Rank 0 is refused with InputWrongException.
        Assert.Throws<InputWrongException>(() => RandomFunc.GetRandomSkill(0));

        for (int n = 0; n < 100; n++)
        {
            // Without the flag an object draw never yields a relic; a relic draw is never Special
            // and never one the player already owns.
            Assert.DoesNotContain(RandomFunc.GetRandomObj(2, 6, false), o => o is Relic);
            var relic = RandomFunc.GetRandomRelic(2);
            Assert.NotEqual(Defs.RARITY.Special, relic.GetRarity());
            Assert.DoesNotContain(Play.Player.CharacterRelics, r => r.GetID() == relic.GetID());
        }
        // With the flag, at least one of 100 draws of three includes a relic.
        Assert.Contains(Enumerable.Range(0, 100).SelectMany(_ => RandomFunc.GetRandomObj(2, 3, true)), o => o is Relic);

        foreach (var p in Resources.Load<RelicData>("RelicData").RelicParameterList.Where(p => p.Rarity != Defs.RARITY.Special))
            Play.Player.AddRelic(new Relic(p));
        // Once every non-Special relic is owned, the relic draw returns an Equip instead.
        Assert.IsType<Equip>(RandomFunc.GetRandomRelic(2));
    }
}
