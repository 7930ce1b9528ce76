/*
 * Checks combat rules on a fresh run, both through the battle screen and by calling Enemy, player
 * and BattleManager methods directly. NewEnemy builds an enemy from the shipped enemy table by
 * index. Param builds an effect parameter by setting its fields by name, so damage, effect rolls
 * and durations can be checked with exact numbers. Each test that depends on chance seeds
 * UnityEngine.Random first so its rolls repeat. Where the result is a count of rolls, the test
 * asserts a range.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Battles started from the main scene's debug panel, and the rules they rest on.</summary>
public class BattleTests
{
    public static Enemy NewEnemy(int id) => new Enemy(Resources.Load<EnemyData>("EnemyData").EnemyParameterList[id], 0);

    /// <summary>
    /// Set is chained three times, so a parameter of any effect, value and time can be made without
    /// a data asset.
    /// </summary>
    static EffectParameter Param(Defs.EFFECTS id, int value, int time) =>
        new EffectParameter().Set("_EffectID", id).Set("_EffectValue", value).Set("_EffectTime", time);

    [Fact]
    public void AWonBattleShowsItsForecastThenPaysGoldAndOffersTheStatusBoostThenAnItemOrSkill()
    {
        Play.NewRun();
        UnityEngine.Random.InitState(3);
        Play.Fight(0);
        // Enemy 0 starts at 10 HP and the forecast says one Fight deals 5, so the second Fight
        // below ends the battle.
        Assert.Equal("10", Play.Text("Canvas/Battle/Enemy/HP"));
        Assert.Equal("5", Play.Text("Canvas/Battle/DamageForesee/Value"));
        // The enemy's next attack shows its base damage; the player's DEF of 1 takes it off.
        int hit = int.Parse("0" + Regex.Match(Play.Text("Canvas/Battle/Enemy/Next"), @"\d*$").Value);
        Play.Tap("Canvas/Battle/Fight");
        Assert.Equal("5", Play.Text("Canvas/Battle/Enemy/HP"));
        // The regex keeps the trailing digits of the intent label, and the "0" prefix makes a
        // label without digits parse as 0. For example, a shown 4 leaves 20 - (4 - 1) = 17 HP, and
        // any value up to 1 leaves all 20.
        Assert.Equal(20 - Mathf.Max(0, hit - 1), Play.Player.GetHP());
        Play.Tap("Canvas/Battle/Fight");
        // The wait lets the victory finish before the reward screen is read.
        Runtime.Wait(1f);

        Assert.Null(GameHost.Find("Canvas/Battle/Fight"));
        // Money starts at 100, so the gold paid is between 1 and 9.
        Assert.InRange(Play.Player.Money, 101, 109);
        // Three status-boost choices come first; picking one adds its HP gain and replaces them
        // with item or skill choices.
        Assert.Equal(3, GameHost.Look().Split('\n').Count(l => l.Contains("Name: 能力値上昇")));
        int hpMax = Play.Player.GetHPMax(), gain = int.Parse(Play.Text("Canvas/RewardUI/RewardButton(Clone)/Status/HP"));
        Play.Tap("Canvas/RewardUI/RewardButton(Clone)");
        Assert.Equal(hpMax + gain, Play.Player.GetHPMax());
        Assert.DoesNotContain("能力値上昇", GameHost.Look());
        Assert.NotEqual("", Play.Text("Canvas/RewardUI/RewardButton(Clone)/Name"));
        Play.Tap("Canvas/RewardUI/Skip");
        // Skip asks for confirmation; Yes closes the reward screen and returns to the dungeon.
        Play.Tap("Canvas/Balloon/Yes");
        Assert.Null(GameHost.Find("Canvas/RewardUI"));
        Assert.NotNull(GameHost.Find("Canvas/Dungeon"));
    }

    /// <summary>
    /// Each row gives the enemy index, strength, element, fixed damage, enemy effect and expected
    /// damage. Against enemy 2 with DEF 1, strength 10 gives 9. ICE halves it to 5 and DEF then
    /// takes 1, giving 4. THUNDER doubles it to 20, less 1, giving 19.
    /// </summary>
    [Theory]
    [InlineData(2, 10, null, 0, null, 9)]                         // water spirit, DEF 1
    [InlineData(2, 10, Defs.ELEMENTS.ICE, 0, null, 4)]            // strong: half, then DEF
    [InlineData(2, 10, Defs.ELEMENTS.THUNDER, 0, null, 19)]       // weak: double
    [InlineData(2, 10, Defs.ELEMENTS.PENETRATION, 0, null, 10)]   // no DEF
    [InlineData(2, 10, null, 7, null, 7)]                         // fixed damage
    [InlineData(2, 1, null, 0, null, 0)]                          // never below 0
    [InlineData(0, 50, null, 0, Defs.EFFECTS.immortal, 9)]        // HP 10 - 1
    [InlineData(0, 50, null, 0, Defs.EFFECTS.DarkLordAura, 6)]
    public void DamageFollowsElementsDefencePenetrationFixedDamageAndTheCaps(int enemyId, int strength, Defs.ELEMENTS? element, int fixedDamage, Defs.EFFECTS? effect, int expected)
    {
        Play.NewRun();
        var enemy = NewEnemy(enemyId);
        if (effect != null) enemy.AddSkillEffect(new Effect(effect.Value, 6, 3));
        var elements = element == null ? new List<Defs.ELEMENTS>() : new List<Defs.ELEMENTS> { element.Value };
        // A damage effect sent to the opponent makes the hit a fixed amount, so 7 lands whatever
        // the strength and DEF.
        var toOpponent = fixedDamage == 0 ? new List<EffectParameter>() : new List<EffectParameter> { Param(Defs.EFFECTS.damage, fixedDamage, 1) };
        Assert.Equal(expected, enemy.CalcDamage(new Attack(strength, elements, toOpponent, new List<EffectParameter>(), Defs.BATTLE_MOTION.slash, true)));
    }

    /// <summary>
    /// Each row gives the window that successful rolls out of 200 must fall in; 0 to 0 means full
    /// immunity, and 200 to 200 means every roll succeeds.
    /// </summary>
    [Theory]
    [InlineData(5, Defs.EFFECTS.poison, null, 0, 0)]                   // golem: immune to poison
    [InlineData(5, Defs.EFFECTS.paralyze, null, 60, 140)]             // golem: strong against paralysis
    [InlineData(0, Defs.EFFECTS.paralyze, null, 200, 200)]
    [InlineData(2, Defs.EFFECTS.poison, Defs.ELEMENTS.ICE, 60, 140)]  // the element's damage rate rolls too
    public void EffectRollsFollowTheResistanceAndTheElement(int enemyId, Defs.EFFECTS effect, Defs.ELEMENTS? element, int min, int max)
    {
        Play.NewRun();
        // Seed 7 keeps each count inside its window from run to run.
        UnityEngine.Random.InitState(7);
        var enemy = NewEnemy(enemyId);
        var elements = element == null ? new List<Defs.ELEMENTS>() : new List<Defs.ELEMENTS> { element.Value };
        int hits = Enumerable.Range(0, 200).Count(_ => enemy.TryAddSkillEffect(new Effect(effect, 0, 1), elements));
        Assert.InRange(hits, min, max);
    }

    /// <summary>
    /// Each row gives the effect, base time, relic index (-1 for none) and expected turns. attackUp
    /// for 2 lasts 3, or 4 with relic 21. attackDown for 2 with relic 22 lasts 2, and from 0 it
    /// still lasts 1.
    /// </summary>
    [Theory]
    [InlineData(Defs.EFFECTS.attackUp, 2, -1, 3)]            // a battle effect lasts one turn more
    [InlineData(Defs.EFFECTS.attackUp, 2, 21, 4)]            // the buff relic adds one
    [InlineData(Defs.EFFECTS.attackDown, 2, 22, 2)]          // the debuff relic takes one
    [InlineData(Defs.EFFECTS.attackDown, 0, 22, 1)]          // ... but leaves at least one
    [InlineData(Defs.EFFECTS.attackDown, 2, 21, 3)]
    public void EffectTimeAddsTheBattleTurnAndTheRelics(Defs.EFFECTS effect, int time, int relic, int expected)
    {
        Play.NewRun();
        var player = Play.Player;
        if (relic >= 0) player.AddRelic(new Relic(Resources.Load<RelicData>("RelicData").RelicParameterList[relic]));
        var e = new Effect(Param(effect, 1, time), true);
        // AddSkillEffect adjusts EffectTime on the instance passed in, which is why e is read back
        // afterwards.
        player.AddSkillEffect(e);
        Assert.Equal(expected, e.EffectTime);
        // RefleshTurn runs expected - 1 times with the effect still present, and one more call
        // removes it; for 3 turns, two refreshes keep it and the third drops it.
        for (int i = 1; i < expected; i++) player.RefleshTurn();
        Assert.Contains(e, player.GetEffects());
        player.RefleshTurn();
        Assert.DoesNotContain(e, player.GetEffects());
    }

    /// <summary>
    /// Against a starting ATK of 5 and DEF of 1: +3 gives 8, and -9 floors at 0. +100% doubles ATK
    /// to 10, while -80% stops at half, 5 / 2 = 2 rounded down. defenceDown 4 floors DEF at 0, and
    /// +100% DEF gives 2.
    /// </summary>
    [Theory]
    [InlineData(Defs.EFFECTS.attackUp, 3, 8, 1)]
    [InlineData(Defs.EFFECTS.attackDown, 9, 0, 1)]           // floored at 0
    [InlineData(Defs.EFFECTS.attackUpRatio, 100, 10, 1)]
    [InlineData(Defs.EFFECTS.attackDownRatio, 80, 2, 1)]     // at most halved
    [InlineData(Defs.EFFECTS.defenceDown, 4, 5, 0)]
    [InlineData(Defs.EFFECTS.defenceUpRatio, 100, 5, 2)]
    public void BuffsAndDebuffsChangeAtkAndDefDownToTheirFloors(Defs.EFFECTS effect, int value, int atk, int def)
    {
        Play.NewRun();
        Play.Player.AddSkillEffect(new Effect(effect, value, 3));
        Assert.Equal(atk, Play.Player.GetAtk());
        Assert.Equal(def, Play.Player.GetDef());
    }

    [Fact]
    public void PoisonTakesATenthOfMaxHpAtTheEndOfEachTurnOnBothSides()
    {
        Play.NewRun();
        UnityEngine.Random.InitState(1);
        // DEF 50 keeps the enemy's hit at zero, so poison alone lowers the player's HP.
        Play.Player.characterStatus.ChangeDEF(50);
        Play.Fight(0);
        var enemy = Play.Managers<BattleManager>().GetEnemy();
        enemy.AddSkillEffect(new Effect(Defs.EFFECTS.poison, 0, 5));
        Play.Player.AddSkillEffect(new Effect(Defs.EFFECTS.poison, 0, 5));
        Play.Tap("Canvas/Battle/Fight");
        // A max HP of 20 makes poison take 2; the enemy's 10 loses 5 to the hit and 1 to its
        // poison.
        Assert.Equal(20 - 2, Play.Player.GetHP());
        Assert.Equal(10 - 5 - 1, enemy.GetHP());
    }

    [Fact]
    public void AParalysisItemRollsItsAccuracyLikeTheOtherStatusItems()
    {
        Play.NewRun();
        var numbDrug = Resources.Load<ItemData>("ItemData").ItemParameterList[17];
        // With accuracy 0 the item's roll must fail; the item is still used up, and the enemy
        // keeps acting.
        Play.Managers<PlayerObjManager>().Add(new Item(numbDrug.Set("_Accuracy", 0)));
        Play.Fight(0);
        Play.Tap("Canvas/Inventory/ItemArea/ItemButton0");
        Assert.False(Play.Player.GetItem(0).IsValid());
        Assert.True(Play.Managers<BattleManager>().GetEnemy().canAct());
    }

    [Fact]
    public void TheEnemyTurnCarriesOutTheForecastMadeBeforeIt()
    {
        Play.NewRun();
        UnityEngine.Random.InitState(5);
        Play.Player.AddSkillEffect(new Effect(Defs.EFFECTS.dodgeUp, 50, 20));
        Play.Fight(0);
        var battle = Play.Managers<BattleManager>();
        // The private forecast is read by reflection before each enemy turn and compared with what
        // the turn did. dodgeUp lets the attackSucceeded flag be tested as well as the damage
        // amount.
        var forecast = typeof(BattleManager).GetField("damageEnemyToPlayer", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int turn = 0; turn < 8; turn++)
        {
            var shown = (DamageForeseeData)forecast.GetValue(battle);
            int hp = Play.Player.GetHP();
            battle.EnemyTurn();
            Assert.Equal(hp - (shown.attackSucceeded ? shown.damageAmount : 0), Play.Player.GetHP());
        }
    }

    [Fact]
    public void TheEnemyTakesItsTurnLimitAttackAfterFiveTurnsAtFullHp()
    {
        Play.NewRun();
        UnityEngine.Random.InitState(2);
        Play.Player.characterStatus.ChangeATK(-5);
        // ATK down by 5 and DEF up by 50, so five Fight taps leave both sides at full HP before
        // the enemy picks attack 69.
        Play.Player.characterStatus.ChangeDEF(50);
        Play.Fight(0);
        for (int i = 0; i < 5; i++) Play.Tap("Canvas/Battle/Fight");
        Assert.Equal(69, Play.Managers<BattleManager>().GetEnemy().NextAttack.ID);
    }

    [Fact]
    public void TheEnemyFollowsAReservedAttackAndKeepsToCooldownAndSilence()
    {
        Play.NewRun();
        UnityEngine.Random.InitState(4);
        var lord = NewEnemy(44);
        while (lord.NextAttack.ID != 90) lord.DecideNextAttack();   // the laughter reserves the fist
        // The decision right after 90 must be the reserved 88, whatever the roll.
        lord.DecideNextAttack();
        Assert.Equal(88, lord.NextAttack.ID);

        while (lord.NextAttack.ID != 82) lord.DecideNextAttack();   // the flame: cooldown 2
        // OnAttack starts the cooldown of 82. Through two CountUpSkillTimers steps, 50 draws each
        // never give it; after them, 100 draws include it.
        lord.OnAttack();
        for (int turn = 0; turn < 2; turn++)
        {
            for (int i = 0; i < 50; i++) { lord.DecideNextAttack(); Assert.NotEqual(82, lord.NextAttack.ID); }
            lord.CountUpSkillTimers();
        }
        var seen = new HashSet<int>();
        for (int i = 0; i < 100; i++) { lord.DecideNextAttack(); seen.Add(lord.NextAttack.ID); }
        Assert.Contains(82, seen);

        // Silence restricts the current decision and every later one to attacks with
        // EnableOnSilence; the current one has already been swapped when the effect is added.
        lord.AddSkillEffect(new Effect(Defs.EFFECTS.silence, 0, 3));
        Assert.True(lord.NextAttack.EnableOnSilence);
        for (int i = 0; i < 100; i++) { lord.DecideNextAttack(); Assert.True(lord.NextAttack.EnableOnSilence); }
    }
}
