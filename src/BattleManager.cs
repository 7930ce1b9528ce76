/*
 * Runs turn-based combat between the player and one enemy. DamageForeseeData computes one attack
 * ahead of time, hit roll included. BattleManager keeps a forecast for the player's basic attack,
 * one for each valid skill and one for the enemy's next attack. UpdateTurn and EnemyTurn carry out
 * a stored forecast through DoAttack, then OnChangeData rebuilds every forecast and pushes it to
 * the UI. Deaths reported to OnDead are acted on only in RefleshData, which either starts the
 * game-over animation or ends the battle.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DamageForeseeData
{
    public enum AttackCondition
    {
        Succeeded,
        Missed,
        CannotAct
    }

    /// <summary>
    /// When the attacker cannot act, the constructor returns early: canAct stays false, attack
    /// stays null and every number stays 0.
    /// </summary>
    public readonly bool canAct;
    public readonly int damageAmount;
    public readonly int accuracyPercentage;
    public readonly bool attackSucceeded;
    public readonly Attack attack;
    public readonly bool lethal;

    /// <summary>
    /// Before forecasting, the constructor spends the attacker's resetBuffs, resetGoodStatus and
    /// damage effects whose EffectTime is 1 or less. It clears good statuses or buffs if a reset
    /// was present. OnChangeData builds several forecasts for the player in a row, so the later
    /// ones see those short-lived effects already removed.
    /// </summary>
    public DamageForeseeData(Character attacker, Character defender, Skill skill)
    {
        bool deleteBuff = false;
        bool deleteGoodStatus = false;
        foreach (var eff in attacker.GetEffects()) {
            if (eff.effecttype == Defs.EFFECTS.resetGoodStatus)
            {
                deleteGoodStatus = true;
            }
            if (eff.effecttype == Defs.EFFECTS.resetBuffs)
            {
                deleteBuff = true;
            }
        }
        attacker.GetEffects().RemoveAll(x => 
            x.EffectTime <= 1 && ( 
            x.effecttype == Defs.EFFECTS.resetBuffs ||
            x.effecttype == Defs.EFFECTS.resetGoodStatus ||
            x.effecttype == Defs.EFFECTS.damage
        ));
        if (deleteGoodStatus)
        {
            attacker.clearGoodStatus();
        }
        if (deleteBuff)
        {
            attacker.clearBuff();
        }
        if (!attacker.canAct())
            return;

        canAct = true;
        // Hit chance is accuracy scaled by the defender's dodge percentage in integer math:
        // accuracy 90 and dodge 20 give 90*80/100 = 72.
        accuracyPercentage = attacker.GetAccuracy() * (100 - defender.GetDodgeRate()) / 100;
        // A null skill means the basic attack from CreateAttack.
        attack = skill == null ? attacker.CreateAttack() : CreateSkillAttack(attacker, skill.SkillParameter);
        damageAmount = defender.CalcDamage(attack);
        attackSucceeded = true;
        // An attack with no strength and no effects on the opponent always counts as succeeded.
        // Any other attack rolls once here, so the outcome is fixed when the forecast is made and
        // DoAttack only reads it.
        if (attack.strength > 0 || attack.additionalEffectToOpponent.Count() > 0)
        {
            attackSucceeded = UnityEngine.Random.Range(0, 100) < accuracyPercentage;
        }
        // Lethal means a sure hit: accuracyPercentage exactly 100 and damage at least the
        // defender's current HP, for example 40 damage against 40 HP.
        lethal = ((accuracyPercentage == 100) && (!(damageAmount < defender.GetHP())));
    }

    public AttackCondition GetAttackCondition()
    {
        if (!canAct)
            return AttackCondition.CannotAct;
        if (attackSucceeded)
            return AttackCondition.Succeeded;
        return AttackCondition.Missed;
    }
    /// <summary>
    /// Falls back to slash when no attack was built because the attacker could not act.
    /// </summary>
    public Defs.BATTLE_MOTION GetMotion()
    {
        return attack == null ? Defs.BATTLE_MOTION.slash : attack.battleMotion;
    }

    /// <summary>
    /// Strength is the chosen ability times Power as a percent: atk 50 and Power 150 give 75. Any
    /// RefAbility other than the two standard ones throws. The last Attack argument is true only
    /// when Power is positive.
    /// </summary>
    private static Attack CreateSkillAttack(Character chara, SkillParameter skill)
    {
        var refAbilityValue = 0;
        switch (skill.RefAbility)
        {
            case Defs.SKILL_ATTACK_REF_ABILITY.standard_atk:
                refAbilityValue = chara.GetAtk();
                break;
            case Defs.SKILL_ATTACK_REF_ABILITY.standard_def:
                refAbilityValue = chara.GetDef();
                break;
            default:
                throw new System.ArgumentOutOfRangeException("skill");
        }

        var finalStrength = refAbilityValue * skill.Power / 100;

        return new Attack(finalStrength, skill.Element.ToList(),
            skill.EffectToOpponent.ToList(), skill.EffectToSelf.ToList(),
            skill.Motion,
            skill.Power > 0);
    }
}

public class BattleManager : MonoBehaviour {
    private GameManager gameStateManager;

    private Enemy enemy;
    private PlayerManager playerManager;
    [SerializeField]
    private BattleUI battleUI;
    [SerializeField]
    private PlayerUI playerUI;
    [SerializeField]
    private InventoryUI inventoryUI;
    [SerializeField]
    private BuffIconUI buffIconUIPlayer;
    [SerializeField]
    private BuffIconUI buffIconUIEnemy;
    [SerializeField]
    private RegistUI registUI;
    /// <summary>
    /// Reset to 0 at both BattleStart and BattleEnd; it increases only after the player's action in
    /// UpdateTurn.
    /// </summary>
    public int TurnNum { get; private set; }
    /// <summary>
    /// Ensures the game-over animation starts only once, since RefleshData can keep running after
    /// the player dies.
    /// </summary>
    private bool isGameOverAnimeAlreadyCalled = false;

    // Use this for initialization
    void Start()
    {
        gameStateManager = GetComponent<GameManager>();
        playerManager = GameObject.Find ("Managers").GetComponent<PlayerManager> ();
    }
    /// <summary>
    /// The forecasts and icons are built by OnChangeData before battleUI.OnEnterBattle is called.
    /// </summary>
    public void BattleStart(Enemy e)
    {
        TurnNum = 0;
        enemy = e;
        OnChangeData();

        battleUI.OnEnterBattle(e);
        TipsChecker.TipsCheckBattle();
    }
    /// <summary>
    /// Picks the reward state or DefeatBoss from DungeonManager, then clears the enemy, the skill
    /// effects and every forecast shown in the UI, and runs the relics' after-battle checks.
    /// EnterRewardState receives the enemy, so enemy = null must come after it.
    /// </summary>
    public void BattleEnd()
    {
        var player = playerManager.GetPlayer();
        battleUI.OnLeaveBattle();
        if (!GetComponent<DungeonManager>().isGameClearedOnEvent())
        {
            gameStateManager.EnterRewardState (enemy);
        }
        else
        {
            gameStateManager.DefeatBoss();
        }

        enemy = null;
        player.ClearSkillEffects();
        playerUI.SetHPDecrease(0);
        inventoryUI.ClearForeseeData();
        battleUI.ClearForeseeData();
        RelicFunc.CheckAfterBattleEffect(player, player.CharacterRelics);
        registUI.ClearNextAttack();
        TurnNum = 0;
        StatisticsManager.EnemyDefeated();
    }

    /// <summary>
    /// Forecast of the enemy's next attack; OnChangeData replaces it on every rebuild.
    /// </summary>
    private DamageForeseeData damageEnemyToPlayer;
    /// <summary>
    /// Key 0 is the basic attack and key i+1 is player skill slot i. Slots whose skill is not valid
    /// get no key.
    /// </summary>
    private Dictionary<int, DamageForeseeData> damagesPlayerToEnemy = new Dictionary<int, DamageForeseeData>();
    
    /// <summary>
    /// Runs the effect checks on both sides, then rebuilds every forecast from scratch. Each new
    /// forecast rolls its hit again, so every call re-rolls the outcomes shown to the player.
    /// Outside battle, only the player's buff icons update.
    /// </summary>
    private void OnChangeData()
    {
        var player = playerManager.GetPlayer();
        if(enemy!= null)
        {
            player.CheckSkillEffects();
            enemy.CheckSkillEffects();
            damagesPlayerToEnemy.Clear();
            damagesPlayerToEnemy.Add(0, new DamageForeseeData(playerManager.GetPlayer(), enemy, null));
            for (var i = 0; i < player.playerSkills.Items.Count; i++)
            {
                var playerSkill = (Skill)player.playerSkills.Items[i];
                if (playerSkill.IsValid())
                {
                    damagesPlayerToEnemy.Add(i + 1, new DamageForeseeData(playerManager.GetPlayer(), enemy, playerSkill));
                }
            }
            damageEnemyToPlayer = new DamageForeseeData(enemy, playerManager.GetPlayer(), null);
            playerUI.SetHPDecrease(damageEnemyToPlayer.damageAmount);

            inventoryUI.SetForeseeData(damagesPlayerToEnemy);
            battleUI.SetForeseeData(damagesPlayerToEnemy);
            buffIconUIEnemy.OnDataChange(enemy);
            registUI.SetNextAttack(damageEnemyToPlayer.attack);
        }
        buffIconUIPlayer.OnDataChange(playerManager.GetPlayer());
    }
    
    /// <summary>
    /// Carries out a forecast. On success it applies the opponent effects through
    /// TryAddSkillEffect, shows a resist popup if any was refused, applies the self effects, then
    /// deals damage and heals. On a miss only the self effects apply; CannotAct does nothing.
    /// </summary>
    private void DoAttack(Character attacker, Character defender, DamageForeseeData damageForeseeData)
    {
        if (damageForeseeData.GetAttackCondition() == DamageForeseeData.AttackCondition.Succeeded)
        {
            var attack = damageForeseeData.attack;
            bool isRegisted = false;
            attack.additionalEffectToOpponent.ForEach(x => isRegisted |= !defender.TryAddSkillEffect(new Effect(x, true), attack.elements));
            
            if (isRegisted)
            {
                battleUI.CallRegistEffect(defender.GetType());
            }
            attack.additionalEffectToSelf.ForEach(x => attacker.AddSkillEffect(new Effect(x, true)));
            // HPGain adds flat HP, HPGainRatio adds a percent of the attacker's max HP, and drain
            // adds a percent of the damage dealt. Values of the same type add up: drain effects of
            // 10 and 15 give 25.
            var drainRatio = 0;
            var hpGainValue = 0;
            bool deleteDebuff = false;
            bool deleteBadStatus = false;
            foreach (var eff in attacker.GetEffects())
            {
                if (eff.effecttype == Defs.EFFECTS.HPGain) hpGainValue += eff.effectvalue;
                if (eff.effecttype == Defs.EFFECTS.HPGainRatio) hpGainValue += attacker.GetHPMax() * eff.effectvalue / 100;
                if (eff.effecttype == Defs.EFFECTS.drain) drainRatio += eff.effectvalue;
                if (eff.effecttype == Defs.EFFECTS.resetBadStatus) deleteBadStatus = true;
                if (eff.effecttype == Defs.EFFECTS.resetDebuffs) deleteDebuff = true;
            }
            // One-shot heal, drain and reset effects are removed once their EffectTime is 1 or
            // less; longer ones stay and apply again on later hits.
            attacker.GetEffects().RemoveAll(x => 
                x.EffectTime <= 1 && ( 
                x.effecttype == Defs.EFFECTS.HPGain ||
                x.effecttype == Defs.EFFECTS.HPGainRatio ||
                x.effecttype == Defs.EFFECTS.resetDebuffs ||
                x.effecttype == Defs.EFFECTS.resetBadStatus ||
                x.effecttype == Defs.EFFECTS.drain
            ));
            if (deleteDebuff)
            {
                attacker.clearDebuff();
            }
            if (deleteBadStatus)
            {
                attacker.clearBadStatus();
            }
            // Damage comes from the forecast rather than a new calculation, so it matches what the
            // UI showed.
            defender.ChangeHP(-damageForeseeData.damageAmount,Defs.DAMAGE_TYPE.normal);
            if (defender is Player)
            {
                // Blocked damage is the attack's raw strength minus the damage taken, never below
                // 0: strength 60 and damage 45 record 15.
                StatisticsManager.DamageBlocked(Mathf.Max(0, attack.strength - damageForeseeData.damageAmount));
            }
            attacker.ChangeHP(hpGainValue, Defs.DAMAGE_TYPE.heal);
            // Drain heals a percent of the forecast damage: 25 with 40 damage heals 1000/100 = 10.
            attacker.ChangeHP(drainRatio* damageForeseeData.damageAmount/100, Defs.DAMAGE_TYPE.heal);
        } else if (damageForeseeData.GetAttackCondition() == DamageForeseeData.AttackCondition.Missed)
        {
            var attack = damageForeseeData.attack;
            attack.additionalEffectToSelf.ForEach(x => attacker.AddSkillEffect(new Effect(x, true)));
        }
    }
    
    /// <summary>
    /// playerSkillID must be a key of damagesPlayerToEnemy, meaning 0 or a valid skill slot plus 1;
    /// otherwise the Dictionary indexer throws. If the enemy died from this attack, the forecasts
    /// are not rebuilt and RefleshData is left to end the battle.
    /// </summary>
    public void UpdateTurn(int playerSkillID)
    {
        battleUI.OnBeginUpdateTurn(damagesPlayerToEnemy[playerSkillID]);
        var player = playerManager.GetPlayer();
        DoAttack(player, enemy, damagesPlayerToEnemy[playerSkillID]);
        CleanUpEffects();
        TurnNum++;
        StatisticsManager.BattleTurnPassed();
        if (enemyDead) return;
        OnChangeData();
    }

    /// <summary>
    /// The forecast reference is kept before OnChangeData replaces the field, so the caller gets
    /// the attack that was actually carried out.
    /// </summary>
    public DamageForeseeData EnemyTurn()
    {
        var player = playerManager.GetPlayer();
        var damageEnemyToPlayerCopy = damageEnemyToPlayer;
        DoAttack(enemy, player, damageEnemyToPlayer);
        CleanUpEffects();
        OnChangeData();
        return damageEnemyToPlayerCopy;
    }

    /// <summary>
    /// Applies slip damage to both sides and advances only the enemy's timers and OnAttack. The
    /// slip amounts reported through the ref parameters are read after those calls.
    /// </summary>
    public void TurnCleanUp(ref int playerDamage,ref int enemyDamage)
    {
        var player = playerManager.GetPlayer();
        player.ChangeHP(-player.GetSlipDamage(),Defs.DAMAGE_TYPE.poison);
        enemy.ChangeHP(-enemy.GetSlipDamage(),Defs.DAMAGE_TYPE.poison);
        enemy.CountUpSkillTimers();
        enemy.OnAttack();
        playerUI.SetHPDecrease(0);
        playerDamage = player.GetSlipDamage();
        enemyDamage = enemy.GetSlipDamage();
    }

    /// <summary>
    /// A new turn is set up only while both sides are alive; RefleshData runs either way so deaths
    /// get handled.
    /// </summary>
    public void RefleshTurn()
    {
        var player = playerManager.GetPlayer();
        if (!IsEnemyDead()&&!IsPlayerDead()){
            enemy.DecideNextAttack();
            enemy.RefleshTurn();
            player.RefleshTurn();
        }
        RefleshData();
    }
    /// <summary>
    /// Player death takes priority over enemy death. Once the game-over animation has started,
    /// later calls fall into the else branch. enemyDead is reset before BattleEnd so the battle
    /// ends only once; OnChangeData then finds enemy null and updates only the player's icons.
    /// </summary>
    public void RefleshData()
    {
        if (playerDead && !isGameOverAnimeAlreadyCalled)
        {
            isGameOverAnimeAlreadyCalled = true;
            battleUI.OnBeginPlayerDeadAnime();
        }
        else
        {
            if (enemyDead)
            {
                enemyDead = false;
                BattleEnd();
            }
            OnChangeData();
        }
    }
    private bool enemyDead = false;
    private bool playerDead = false;

    public Defs.DAMAGE_TYPE PlayerDeadReason { get; private set; }
    /// <summary>
    /// Compares the exact runtime type, so a subclass of Enemy or Player sets neither flag. It only
    /// records the death; RefleshData acts on it later.
    /// </summary>
    public void OnDead(Character character, Defs.DAMAGE_TYPE damageType)
    {
        if(character.GetType() == typeof(Enemy))
        {
            enemyDead = true;
        }
        else if(character.GetType() == typeof(Player))
        {
            playerDead = true;
            PlayerDeadReason = damageType;
            gameStateManager.OnGameOver();
        }
    }
    public bool IsEnemyDead() { return enemyDead; }
    public bool IsPlayerDead() { return playerDead; }

    public Enemy GetEnemy()
    {
        return enemy;
    }

    /// <summary>
    /// Rolls from 0 up to Defs.REGIST_BASE, exclusive, and succeeds when the roll is below the
    /// player's element damage rate for the attack's elements.
    /// </summary>
    private bool checkEnemyEffectSuccess(Attack attack)
    {
        int rand = Random.Range (0, Defs.REGIST_BASE);
        Player player = playerManager.GetPlayer ();
        if (rand < player.GetElementDamageRate (attack.elements)) {
            return true;
        }
        return false;
    }

    public void CallItemAnime(Defs.BATTLE_MOTION battleMotion, bool isRegisted = false)
    {
        battleUI.OnBeginItemAnime(battleMotion, isRegisted);
    }

    /// <summary>
    /// Reads reset effects without removing them. Reset buffs or good status on the player clear
    /// the player's own, while reset debuffs or bad status on the enemy clear the enemy's.
    /// </summary>
    private void CleanUpEffects()
    {
        var player = playerManager.GetPlayer();
        bool resetPlayerBuffs = false;
        bool resetPlayerGoodStatus = false;
        bool resetEnemyDebuffs = false;
        bool resetEnemyBadStatus = false;
        
        foreach (var eff in player.GetEffects())
        {
            if (eff.effecttype == Defs.EFFECTS.resetBuffs) resetPlayerBuffs = true;
            if (eff.effecttype == Defs.EFFECTS.resetGoodStatus) resetPlayerGoodStatus = true;
        }
        foreach (var eff in enemy.GetEffects())
        {
            if (eff.effecttype == Defs.EFFECTS.resetDebuffs) resetEnemyDebuffs = true;
            if (eff.effecttype == Defs.EFFECTS.resetBadStatus) resetEnemyBadStatus = true;
        }

        if (resetPlayerBuffs) player.clearBuff();
        if (resetPlayerGoodStatus) player.clearGoodStatus();
        if (resetEnemyDebuffs) enemy.clearDebuff();
        if (resetEnemyBadStatus) enemy.clearBadStatus();
    }
}
