/*
 * Applies a consumable item's effect during battle. ProcessActivatedEffect reads a
 * PlayerActivationObj, switches on its effect type and then changes HP directly, builds an Effect
 * for the player or the current enemy, or clears statuses. Debuff and status cases first roll
 * against the item's accuracy through EffectHitDicision. Branches that request an item animation
 * through BattleManager.CallItemAnime set isEffectEnd; when it stays unset, the method refreshes
 * battle data itself. Start must run first so the manager lookups exist, and subclasses supply
 * FetchData and item-specific behaviour through ParticularProcess.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ActivationManager: MonoBehaviour
{
    protected PlayerManager playerManager;
    /// <summary>
    /// Re-read from BattleManager at the start of every ProcessActivatedEffect call, because
    /// BattleManager replaces its enemy at each BattleStart and sets it to null in BattleEnd.
    /// </summary>
    protected Enemy enemy;
    private BattleManager battleManager;

    /// <summary>
    /// Virtual so subclasses can extend it; an override that skips base.Start leaves both manager
    /// references null. Both components are taken from the scene object named "Managers".
    /// </summary>
    virtual public void Start()
    {
        playerManager = GameObject.Find ("Managers").GetComponent<PlayerManager> ();
        battleManager = GameObject.Find ("Managers").GetComponent<BattleManager> ();
    }

    /// <summary>
    /// The switch runs at most one EFFECTTYPE branch. A type with no case matches nothing, leaves
    /// isEffectEnd false and only triggers the refresh at the end.
    /// </summary>
    public void ProcessActivatedEffect(PlayerActivationObj data)
    {
        Player player = playerManager.GetPlayer ();
        enemy = battleManager.GetEnemy();
        Effect ef;
        Attack atk;
        bool isEffectEnd=false;
        switch (data.GetEffectType())
        {
            // ChangeHP takes a signed change, so the positive value1 raises HP here, while damage
            // elsewhere is passed negated.
            case EFFECTTYPE.hpHeal:
                //回復
                player.ChangeHP (data.GetEffectValue1(),Defs.DAMAGE_TYPE.item);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.heal);
                isEffectEnd = true;
                break;
            // Damage goes through enemy.CalcDamage, the same routine the battle forecasts use, so
            // item attacks get whatever defence handling CalcDamage applies. The result is negated
            // because ChangeHP takes a signed change.
            case EFFECTTYPE.attack:
                //攻撃
                atk = new Attack (data.GetEffectValue1(), data.GetElements(), new List<EffectParameter> (), new List<EffectParameter> (), Defs.BATTLE_MOTION.slash, true);
                enemy.ChangeHP (-enemy.CalcDamage (atk),Defs.DAMAGE_TYPE.item);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.fire);
                isEffectEnd = true;
                break;
            // In all four buff branches value1 and value2 go straight into the Effect; the Ratio
            // variants differ only in the Defs.EFFECTS type chosen.
            case EFFECTTYPE.atkBuff:
                //バフ1　攻撃上昇
                ef = new Effect (Defs.EFFECTS.attackUp, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.defBuff:
                //バフ2　防御上昇
                ef = new Effect (Defs.EFFECTS.defenceUp, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.atkBuffRatio:
                //バフ3　攻撃上昇
                ef = new Effect (Defs.EFFECTS.attackUpRatio, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.defBuffRatio:
                //バフ4　防御上昇
                ef = new Effect (Defs.EFFECTS.defenceUpRatio, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            // A debuff lands on the enemy only if EffectHitDicision succeeds. On a miss nothing is
            // added, no animation is requested and isEffectEnd stays false, so the method ends in
            // the direct refresh.
            case EFFECTTYPE.atkDebuff:
                //デバフ1　攻撃下降
                if (EffectHitDicision (data.GetAccuracy())) {
                    ef = new Effect (Defs.EFFECTS.attackDown, data.GetEffectValue1(), data.GetEffectValue2());
                    enemy.AddSkillEffect (ef);
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff);
                    isEffectEnd = true;
                }
                break;
            case EFFECTTYPE.defDebuff:
                //デバフ2　防御下降
                if (EffectHitDicision (data.GetAccuracy()))
                {
                    ef = new Effect (Defs.EFFECTS.defenceDown, data.GetEffectValue1(), data.GetEffectValue2());
                    enemy.AddSkillEffect (ef);
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff);
                    isEffectEnd = true;
                }
                break;
            case EFFECTTYPE.atkDebuffRatio:
                //デバフ3　攻撃下降
                if (EffectHitDicision (data.GetAccuracy ()))
                {
                    ef = new Effect (Defs.EFFECTS.attackDownRatio, data.GetEffectValue1(), data.GetEffectValue2());
                    enemy.AddSkillEffect (ef);
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff);
                    isEffectEnd = true;
                }
                break;
            case EFFECTTYPE.defDebuffRatio:
                //デバフ4　防御下降
                if (EffectHitDicision (data.GetAccuracy ()))
                {
                    ef = new Effect (Defs.EFFECTS.defenceDownRatio, data.GetEffectValue1(), data.GetEffectValue2());
                    enemy.AddSkillEffect (ef);
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff);
                    isEffectEnd = true;
                }
                break;
            // Status ailments go through TryAddSkillEffect with the item's elements, which can
            // refuse the effect. Its result is inverted into isRegisted so the animation can show
            // a resisted hit.
            case EFFECTTYPE.poison:
                //状態異常１ 毒
                if (EffectHitDicision (data.GetAccuracy ()))
                {
                    ef = new Effect (Defs.EFFECTS.poison, data.GetEffectValue1(), data.GetEffectValue2());
                    bool isRegisted = !enemy.TryAddSkillEffect (ef, data.GetElements ());
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff, isRegisted);
                    isEffectEnd = true;
                }
                break;
            // Here the Effect is built before the roll, but it is applied only when the roll
            // succeeds, so the outcome matches poison and darkness.
            case EFFECTTYPE.paralyze:
                //状態異常２　麻痺
                ef = new Effect (Defs.EFFECTS.paralyze, data.GetEffectValue1(), data.GetEffectValue2());
                if (EffectHitDicision (data.GetAccuracy ()))
                {
                    bool isRegisted = !enemy.TryAddSkillEffect(ef, data.GetElements());
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff, isRegisted);
                    isEffectEnd = true;
                }
                break;
            case EFFECTTYPE.darkness:
                //状態異常３　暗闇
                if (EffectHitDicision (data.GetAccuracy ()))
                {
                    ef = new Effect (Defs.EFFECTS.darkness, data.GetEffectValue1(), data.GetEffectValue2());
                    bool isRegisted = !enemy.TryAddSkillEffect (ef, data.GetElements ());
                    battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff, isRegisted);
                    isEffectEnd = true;
                }
                break;
            // Adds a flat attackUp of value1 with its last constructor argument fixed at 1. It
            // then reuses value2 as a selector, not as an amount: 0 picks onHitFire, 1 picks
            // onHitIce, and any other value, for example 2 or 7, picks onHitThunder. This branch
            // requests no animation and leaves isEffectEnd false.
            case EFFECTTYPE.fireAttack:
                //炎属性攻撃強化
                ef = new Effect (Defs.EFFECTS.attackUp, data.GetEffectValue1(), 1);
                player.AddSkillEffect (ef);
                Defs.EFFECTS efType;
                if (data.GetEffectValue2() == 0)efType = Defs.EFFECTS.onHitFire;
                else if (data.GetEffectValue2() == 1)efType = Defs.EFFECTS.onHitIce;
                else efType = Defs.EFFECTS.onHitThunder;
                ef = new Effect (efType, 0, 1);
                player.AddSkillEffect (ef);
                break;
            case EFFECTTYPE.dodge:
                //回避
                ef = new Effect (Defs.EFFECTS.dodgeUp, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.drain:
                //ドレイン
                ef = new Effect (Defs.EFFECTS.drain, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.fireRegistUp:
                //火耐性上昇
                ef = new Effect (Defs.EFFECTS.registFire, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            // Silence is built with a value of 0 and applied with AddSkillEffect, so the item's
            // elements are not consulted. Hit or miss, no animation is requested and isEffectEnd
            // stays false.
            case EFFECTTYPE.silence:
                //沈黙
                if (EffectHitDicision (data.GetAccuracy ()))
                {
                    ef = new Effect (Defs.EFFECTS.silence, 0, data.GetEffectValue2());
                    enemy.AddSkillEffect (ef);
                }
                break;
            case EFFECTTYPE.iceRegistUp:
                //氷耐性上昇
                ef = new Effect (Defs.EFFECTS.registIce, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.thunderRegistUp:
                //雷耐性上昇
                ef = new Effect (Defs.EFFECTS.registThunder, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            // Adds two separate effects with identical values: one blocks bad statuses and the
            // other blocks debuffs.
            case EFFECTTYPE.statusGuardBuff:
                //ステータス異常無効化バフ
                ef = new Effect (Defs.EFFECTS.BlockBadStatus, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                ef = new Effect (Defs.EFFECTS.BlockDebuffs, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            case EFFECTTYPE.statusMultiAttack:
                //状態異常一括付与
                bool _isFailed=false;
                // A missed roll applies none of them, as with the single status items.
                if (!EffectHitDicision (data.GetAccuracy ())) break;
                ef = new Effect(Defs.EFFECTS.darkness, data.GetEffectValue1(), data.GetEffectValue2());
                // _isFailed records whether any of the five TryAddSkillEffect calls was refused.
                // For example, if only poison is refused the flag is still true and the animation
                // shows a resist, even though the other four were applied.
                _isFailed |= !enemy.TryAddSkillEffect(ef, data.GetElements());
                ef = new Effect(Defs.EFFECTS.poison, data.GetEffectValue1(), data.GetEffectValue2());
                _isFailed |= !enemy.TryAddSkillEffect (ef, data.GetElements ());
                ef = new Effect(Defs.EFFECTS.silence, data.GetEffectValue1(), data.GetEffectValue2());
                _isFailed |= !enemy.TryAddSkillEffect (ef, data.GetElements ());
                ef = new Effect(Defs.EFFECTS.attackDownRatio, data.GetEffectValue1(), data.GetEffectValue2());
                _isFailed |= !enemy.TryAddSkillEffect (ef, data.GetElements ());
                ef = new Effect (Defs.EFFECTS.defenceDownRatio, data.GetEffectValue1(), data.GetEffectValue2());
                _isFailed |= !enemy.TryAddSkillEffect (ef, data.GetElements ());
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff,_isFailed);
                isEffectEnd = true;
                break;
            // Debuffs and bad statuses are cleared before healing. The heal uses integer division
            // of max HP, so HPMax 95 heals 9.
            case EFFECTTYPE.cleanAndHealPass:
                //デバフ解除＆HP10%回復
                player.clearDebuff ();
                player.clearBadStatus ();
                player.ChangeHP(player.GetHPMax()/10,Defs.DAMAGE_TYPE.item);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.heal);
                isEffectEnd = true;
                break;
            // The stolen amount is measured, not computed. Enemy attack is read before and after
            // the ratio debuff, for example 200 then 150, and the difference of 50 becomes a flat
            // attackUp on the player with the same value2. The second read must follow
            // AddSkillEffect; reading both before it would give 0.
            case EFFECTTYPE.steal:
                //敵の攻撃力吸収＋自攻撃力上昇（バフのターン数に注意）
                ef = new Effect (Defs.EFFECTS.attackDownRatio, data.GetEffectValue1(), data.GetEffectValue2());
                int _kyuushuAtk = enemy.GetAtk ();
                enemy.AddSkillEffect (ef);
                _kyuushuAtk -= enemy.GetAtk ();
                ef = new Effect (Defs.EFFECTS.attackUp, _kyuushuAtk, data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            // Raises all three elemental resistances by the same value1 and value2.
            case EFFECTTYPE.resistUp:
                //自属性耐性上昇
                ef = new Effect (Defs.EFFECTS.registFire, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                ef = new Effect (Defs.EFFECTS.registIce, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                ef = new Effect (Defs.EFFECTS.registThunder, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            // Strips the enemy's buffs and good statuses with no hit roll.
            case EFFECTTYPE.removeBuff:
                //敵のバフ解除
                enemy.clearBuff();
                enemy.clearGoodStatus();
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.debuff);
                isEffectEnd = true;
                break;
            // Applies attack and defence ratio buffs, then changes HP by 30% of max. Multiplying
            // before dividing keeps precision, so HPMax 95 gives 285/10 = 28.
            case EFFECTTYPE.buffWithDamage:
                //自己バフ＋HP変化
                ef = new Effect (Defs.EFFECTS.attackUpRatio, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                ef = new Effect (Defs.EFFECTS.defenceUpRatio, data.GetEffectValue1(), data.GetEffectValue2());
                player.AddSkillEffect (ef);
                player.ChangeHP(player.GetHPMax()*3/10,Defs.DAMAGE_TYPE.item);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.buff);
                isEffectEnd = true;
                break;
            // Clears first, then passes the full max HP to ChangeHP.
            case EFFECTTYPE.cleanAndHealFull:
                //デバフ解除＆全回復
                player.clearDebuff();
                player.clearBadStatus();
                player.ChangeHP(player.GetHPMax(),Defs.DAMAGE_TYPE.item);
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.heal);
                isEffectEnd = true;
                break;
            // Only max HP is changed here; current HP is not touched by this branch.
            case EFFECTTYPE.extendMaxHp:
                //HPMax増加
                player.ChangeHPMax (data.GetEffectValue1());
                battleManager.CallItemAnime (Defs.BATTLE_MOTION.heal);
                isEffectEnd = true;
                break;
            // Item-specific behaviour is delegated to the subclass by item ID. isEffectEnd stays
            // false, so the refresh below runs after ParticularProcess returns.
            case EFFECTTYPE.specific:
                ParticularProcess (data.GetID());
                break;
        }

        // Runs when no branch set isEffectEnd: on missed rolls, fireAttack, silence, specific and
        // types with no case. It looks up BattleManager on this GameObject rather than using the
        // field set in Start.
        if (!isEffectEnd) {
            GetComponent<BattleManager> ().RefleshData ();
        }
    }

    /// <summary>
    /// Returns a new empty list for any id.
    /// </summary>
    public List<Defs.ELEMENTS> CalcElement(int id)
    {
        return new List<Defs.ELEMENTS> ();
    }

    /// <summary>
    /// Random.Range(int, int) excludes its upper bound, so the roll is 0 to 99 and accuracy works
    /// as a percent. Accuracy 30 hits on 30 of 100 rolls, 100 or more always hits, and 0 or less
    /// never does.
    /// </summary>
    private bool EffectHitDicision(int accuracy)
    {
        return Random.Range (0, 100) < accuracy;
    }

    /// <summary>
    /// Implemented per subclass for each item ID; this class does not call FetchData itself.
    /// </summary>
    public abstract ActivationParameter FetchData (int id);
    public abstract void ParticularProcess(int id);
}
