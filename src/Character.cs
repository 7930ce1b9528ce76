/*
 * Models combat characters: timed status effects (Effect), resistance arithmetic (RegistFunc), and
 * a Character that combines base status, equipment, relics and active effects into attack,
 * defence, damage taken and action eligibility. Effects live in a CharacterEffect list that
 * Character scans on every stat query, so values are always recomputed rather than cached. A turn
 * is expected to call CheckSkillEffects to refresh action and slip-damage state, and RefleshTurn
 * to age effects and apply the death mark. Every state change is pushed to registered observers
 * through NotifyChange.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Effect{
  public Effect(Defs.EFFECTS _EffectType, int EffectValue, int time) {
      effecttype = _EffectType;
      effectvalue = EffectValue;
      EffectTime = time;
  }
  /// <summary>
  /// When enemyMove is true the duration gets one extra turn. For example, EffectTime 3 becomes 4,
  /// so an effect applied during the enemy's move still lasts the intended number of turns after
  /// that move's turn is aged.
  /// </summary>
  public Effect(EffectParameter param,bool enemyMove){
      effecttype = param.EffectID;
      effectvalue = param.EffectValue;
      EffectTime = param.EffectTime + (enemyMove? 1: 0);
  }

  public readonly Defs.EFFECTS effecttype;
  public readonly int effectvalue;

  /// <summary>
  /// Pre-decrements, so the returned value is the time left after this turn. An effect with
  /// EffectTime 1 returns 0, and RefleshTurn removes it.
  /// </summary>
  public int PassTurn(){
    return --EffectTime;
  }
  public void SetEffectTime(int value){
    EffectTime = value;
  }
  public int EffectTime { get; private set;}

  /// <summary>
  /// Display name for the effect type. Several distinct types share one name (the flat and ratio
  /// variants, for instance), and any type without a case throws NotImplementedException.
  /// </summary>
  public string GetName(){
    switch (effecttype) {
    case Defs.EFFECTS.Adversity:
      return "逆境の奮起";
    case Defs.EFFECTS.attackDown:
      return "攻撃力減少";
    case Defs.EFFECTS.attackDownRatio:
      return "攻撃力減少";
    case Defs.EFFECTS.attackUp:
      return "攻撃力上昇";
    case Defs.EFFECTS.attackUpRatio:
      return "攻撃力上昇";
    case Defs.EFFECTS.BlockBadStatus:
      return "状態異常無効";
    case Defs.EFFECTS.BlockDebuffs:
      return "弱体化無効";
    case Defs.EFFECTS.damage:
      return "自傷";
    case Defs.EFFECTS.darkness:
      return "暗闇";
    case Defs.EFFECTS.death:
      return "死の刻印";
    case Defs.EFFECTS.defenceDown:
      return "防御力減少";
    case Defs.EFFECTS.defenceDownRatio:
      return "防御力減少";
    case Defs.EFFECTS.defenceUp:
      return "防御力上昇";
    case Defs.EFFECTS.defenceUpRatio:
      return "防御力上昇";
    case Defs.EFFECTS.DefPosture:
      return "達人の構え";
    case Defs.EFFECTS.dodgeUp:
      return "回避";
    case Defs.EFFECTS.drain:
      return "吸収";
    case Defs.EFFECTS.HPGain:
      return "回復";
    case Defs.EFFECTS.HPGainRatio:
      return "回復";
    case Defs.EFFECTS.immortal:
      return "不死";
    case Defs.EFFECTS.onHitFire:
      return "炎属性付与";
    case Defs.EFFECTS.onHitIce:
      return "氷属性付与";
    case Defs.EFFECTS.onHitThunder:
      return "雷属性付与";
    case Defs.EFFECTS.paralyze:
      return "麻痺";
    case Defs.EFFECTS.poison:
      return "毒";
    case Defs.EFFECTS.registCurse:
      return "呪い耐性上昇";
    case Defs.EFFECTS.registFire:
      return "炎耐性上昇";
    case Defs.EFFECTS.registIce:
      return "氷耐性上昇";
    case Defs.EFFECTS.registThunder:
      return "雷耐性上昇";
    case Defs.EFFECTS.RemoveStack:
      return "累積効果消去";
    case Defs.EFFECTS.resetBadStatus:
      return "状態異常消去";
    case Defs.EFFECTS.resetBuffs:
      return "強化消去";
    case Defs.EFFECTS.resetDebuffs:
      return "弱体化消去";
    case Defs.EFFECTS.resetGoodStatus:
      return "強化消去";
    case Defs.EFFECTS.silence:
      return "沈黙";
    case Defs.EFFECTS.Strength:
      return "勇敢な突撃";
    case Defs.EFFECTS.Stun:
      return "行動不能";
    case Defs.EFFECTS.Topple:
      return "転倒";
    case Defs.EFFECTS.weakenCurse:
      return "呪い耐性減少";
    case Defs.EFFECTS.weakenFire:
      return "炎耐性減少";
    case Defs.EFFECTS.weakenIce:
      return "氷耐性減少";
    case Defs.EFFECTS.weakenThunder:
      return "雷耐性減少";
    case Defs.EFFECTS.DarkLordAura:
      return "魔王の心臓";
    default:
      throw new System.NotImplementedException ();

    }
  }
  /// <summary>
  /// Display description; the percentage and flat-value variants embed effectvalue in the text.
  /// Unlisted types throw, as in GetName.
  /// </summary>
  public string GetDesc(){
    switch (effecttype) {
      case Defs.EFFECTS.Adversity:
        return "HPが減少するほど攻撃力が上昇する";
      case Defs.EFFECTS.attackDown:
        return string.Format("攻撃力が{0}減少する", effectvalue);
      case Defs.EFFECTS.attackDownRatio:
        return string.Format("攻撃力が{0}パーセント減少する", effectvalue);
      case Defs.EFFECTS.attackUp:
        return string.Format("攻撃力が{0}上昇する", effectvalue);
      case Defs.EFFECTS.attackUpRatio:
        return string.Format("攻撃力が{0}パーセント上昇する", effectvalue);
      case Defs.EFFECTS.BlockBadStatus:
        return "効果中、状態異常を受けなくなる";
      case Defs.EFFECTS.BlockDebuffs:
        return "効果中、弱体化を受けなくなる";
      case Defs.EFFECTS.damage:
        return "ターン終了時、ダメージを受ける";
      case Defs.EFFECTS.darkness:
        return string.Format("攻撃が{0}パーセントの確率で外れる", effectvalue);
      case Defs.EFFECTS.death:
        return "解除しない限り、この効果が終了するときに死亡する";
      case Defs.EFFECTS.defenceDown:
        return string.Format("防御力が{0}減少する", effectvalue);
      case Defs.EFFECTS.defenceDownRatio:
        return string.Format("防御力が{0}パーセント減少する", effectvalue);
      case Defs.EFFECTS.defenceUp:
        return string.Format("防御力が{0}上昇する", effectvalue);
      case Defs.EFFECTS.defenceUpRatio:
        return string.Format("防御力が{0}パーセント上昇する", effectvalue);
      case Defs.EFFECTS.DefPosture:
        return string.Format("防御力を、攻撃力の{0}パーセントとして計算する", effectvalue);
      case Defs.EFFECTS.dodgeUp:
        return string.Format("{0}パーセントの確率で攻撃を回避する", effectvalue);
      case Defs.EFFECTS.drain:
        return "攻撃時、ダメージに応じた量だけHPを回復する";
      case Defs.EFFECTS.HPGain:
        return "ターン終了時に回復する";
      case Defs.EFFECTS.HPGainRatio:
        return "ターン終了時に回復する";
      case Defs.EFFECTS.immortal:
        return "効果中、HPが1未満にならない";
      case Defs.EFFECTS.onHitFire:
        return "攻撃に炎属性が付与される";
      case Defs.EFFECTS.onHitIce:
        return "攻撃に氷属性が付与される";
      case Defs.EFFECTS.onHitThunder:
        return "攻撃に雷属性が付与される";
      case Defs.EFFECTS.paralyze:
        return "行動不能となり、アイテムの使用以外の行動が一切出来なくなる";
      case Defs.EFFECTS.poison:
        return "ターンの終了時、最大HPの10パーセント分ダメージを受ける";
      case Defs.EFFECTS.registCurse:
        return "呪い耐性が上昇する";
      case Defs.EFFECTS.registFire:
        return "炎耐性が上昇する";
      case Defs.EFFECTS.registIce:
        return "氷耐性が上昇する";
      case Defs.EFFECTS.registThunder:
        return "雷耐性が上昇する";
      case Defs.EFFECTS.RemoveStack:
        return "累積効果が消去される";
      case Defs.EFFECTS.resetBadStatus:
        return "状態異常が消去される";
      case Defs.EFFECTS.resetBuffs:
        return "強化が消去される";
      case Defs.EFFECTS.resetDebuffs:
        return "弱体化が消去される";
      case Defs.EFFECTS.resetGoodStatus:
        return "強化が消去される";
      case Defs.EFFECTS.silence:
        return "スキルが使用できなくなる";
      case Defs.EFFECTS.Strength:
        return "残りHPが多いほど、攻撃力が上昇する";
    case Defs.EFFECTS.Stun:
        return "アイテムの使用以外の行動が一切出来なくなる";
    case Defs.EFFECTS.Topple:
        return "行動不能となり、アイテムの使用以外の行動が一切出来なくなる";
      case Defs.EFFECTS.weakenCurse:
        return "呪い耐性が減少する";
      case Defs.EFFECTS.weakenFire:
        return "炎耐性が減少する";
      case Defs.EFFECTS.weakenIce:
        return "氷耐性が減少する";
      case Defs.EFFECTS.weakenThunder:
        return "雷耐性が減少する";
      case Defs.EFFECTS.DarkLordAura:
        return "魔王は強靭な生命力を持ち、大きなダメージを一定まで抑えることができる！";
      default:
        throw new System.NotImplementedException ();
    }
    
  }

}

/// <summary>
/// Converts resistance ratings into integer steps, and steps into damage or effect-success
/// percentages on the Defs.REGIST_BASE scale.
/// </summary>
public class RegistFunc{
  public static int GetRegistValue(Defs.REGIST_STRENGTH strength){
    switch (strength) {
    case Defs.REGIST_STRENGTH.Immune:
      return 2;
    case Defs.REGIST_STRENGTH.Strong:
      return 1;
    case Defs.REGIST_STRENGTH.Middle:
      return 0;
    case Defs.REGIST_STRENGTH.Weak:
      return -1;
    default:
      throw new System.NotImplementedException ();
    }
  }
  /// <summary>
  /// Sums steps for one element from every equip slot (each cast to Equip), active effects and
  /// relics, then clamps the total to [-2, 2]. For example, a Strong equip (+1), registFire value 2
  /// and a Weak relic contribution (-1) total 2 and stay at 2; a raw total of 4 would also end up
  /// as 2.
  /// </summary>
  public static int GetElementRegistValue(Character chara,Defs.ELEMENTS elem, List<PlayerObj> equips, List<Effect> effects){
    var elements = new List<Defs.ELEMENTS> ();
    elements.Add (elem);
    int result = 0;
    foreach (var item in equips) {
      result += GetElementRegistValue (elements, (Equip)item);
    }
    result += GetElementRegistValue (elements, effects);
    result += RelicFunc.CalcElementRegistValue (chara,chara.CharacterRelics,elements);
	  return Mathf.Clamp(result, -2, 2);
  }
  /// <summary>
  /// Slots that fail IsValid contribute 0, so empty equipment positions are harmless.
  /// </summary>
  static int GetElementRegistValue(List<Defs.ELEMENTS> elements,Equip equip){
    int result = 0;
    if (equip.IsValid ()) {
        foreach (var element in elements) {
            result += GetRegistValue (equip.GetElementRegist (element));
        }
    }
    return result;
  }
  public static int GetElementRegistValue(List<Defs.ELEMENTS> elements,Enemy enemy){
    int result = 0;
    foreach (var element in elements) {
      result += GetRegistValue (enemy.GetElementRegist (element));
    }
    return result;
  }
  /// <summary>
  /// Each matching regist effect adds its effectvalue and each weaken effect subtracts it. Elements
  /// outside fire, ice, thunder and curse never match any effect, so they contribute 0.
  /// </summary>
  static int GetElementRegistValue(List<Defs.ELEMENTS>  elements, List<Effect> effects){
    int result = 0;
    foreach (var effect in effects) {
      if (elements.Exists (x => x == Defs.ELEMENTS.FIRE)) {
        if (effect.effecttype == Defs.EFFECTS.registFire)
          result += effect.effectvalue;
        if (effect.effecttype == Defs.EFFECTS.weakenFire)
          result -= effect.effectvalue;
      }
      if (elements.Exists (x => x == Defs.ELEMENTS.ICE)) {
        if (effect.effecttype == Defs.EFFECTS.registIce)
          result += effect.effectvalue;
        if (effect.effecttype == Defs.EFFECTS.weakenIce)
          result -= effect.effectvalue;
      }
      if (elements.Exists (x => x == Defs.ELEMENTS.THUNDER)) {
        if (effect.effecttype == Defs.EFFECTS.registThunder)
          result += effect.effectvalue;
        if (effect.effecttype == Defs.EFFECTS.weakenThunder)
          result -= effect.effectvalue;
      }
      if (elements.Exists (x => x == Defs.ELEMENTS.CURSE)) {
        if (effect.effecttype == Defs.EFFECTS.registCurse)
          result += effect.effectvalue;
        if (effect.effecttype == Defs.EFFECTS.weakenCurse)
          result -= effect.effectvalue;
      }
    }
    return result;
  }
  /// <summary>
  /// Each positive step halves the base and each negative step doubles it, using integer division.
  /// With base B, a value of 2 gives B/2/2 and -1 gives 2B. Inputs outside [-8, 8] throw
  /// InputWrongException.
  /// </summary>
  public static int RegistValueToDamagePercent(int registValue){
    if (registValue < -8 || registValue > 8) {
      throw new InputWrongException ();
    }
    int ct = registValue;
    int part = Defs.REGIST_BASE;
    while (ct != 0) {
      if (ct > 0) {
        --ct;
        part /= 2;
      } else {
        ++ct;
        part *= 2;
      }
    }
    return part;
  }
  /// <summary>
  /// Effect-success chance on the REGIST_BASE roll in TryAddSkillEffect: 2 or more blocks the
  /// effect entirely, 1 gives 64, and 0 or any negative value gives 128.
  /// </summary>
  public static int RegistValueToEffectPercent(int registValue){
    if (registValue >= 2)
      return 0;
    if (registValue == 1)
      return 64;
    return 128;
  }
}
/// <summary>
/// Combines the base status, equipment, relics and active effects into derived combat values.
/// Subclasses may override the virtual getters and damage hooks.
/// </summary>
[System.Serializable]
public class Character{
  // 状態異常系を配信
  [System.NonSerialized]
  List<System.Action<Character>> observers;

  /// <summary>
  /// Callbacks are marked NonSerialized, so they are not stored with the character. NotifyChange
  /// dereferences the list, so a deserialized character needs a list assigned through Observers
  /// before its first change.
  /// </summary>
  public Character(){
    observers = new List<System.Action<Character>>();
  }
  public List<System.Action<Character>> Observers{
    get{
      return observers;
    }
    set{
      observers = value;
    }
  }
  CharacterEffect characterSkillEffect = new CharacterEffect();
  /// <summary>
  /// Slip damage is recomputed only by CheckSkillEffects; between those calls GetSlipDamage returns
  /// the stale value.
  /// </summary>
  int _slipDamage;
  public CharacterStatus characterStatus = new CharacterStatus();
  /// <summary>
  /// A fixed number of slots pre-filled with a default Equip. Callers check IsValid on each slot
  /// instead of testing for null.
  /// </summary>
  PlayerObjContainer characterEquips = new PlayerObjContainer( Defs.PLAYER_EQUIP_MAX , new Equip() );
  PlayerRelicContainer characterRelics = new PlayerRelicContainer();
  public List<Relic> CharacterRelics{
    get{
      return characterRelics.Items;
    }
  }
  /// <summary>
  /// Flat bonuses are added first, ratio bonuses accumulate into a percentage multiplier, and only
  /// the strongest Strength and Adversity values apply. Example: ATK 10, equip +5 and attackUp 3
  /// give 18; attackUpRatio 20 makes the multiplier 120; Strength 50 at full HP scales it to
  /// 120*150/100 = 180; with no relic change the result is 18*180/100 = 32.
  /// </summary>
  public virtual int GetAtk(){
    int atk = characterStatus.ATK;
    foreach (var item in characterEquips.Items) {
		Equip equip = (Equip)item;
		if (equip.IsValid()) {
			atk += equip.GetAtk();
		}
    }
    atk += characterSkillEffect.Stacks.GetAttackCorrection ();
    int multiplier = 100;
    int strength = 0;
    int adversity = 0;
    foreach (var effect in characterSkillEffect.Effects) {
      if (effect.effecttype == Defs.EFFECTS.attackUp)
        atk += effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.attackDown)
        atk -= effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.attackUpRatio)
        multiplier += effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.attackDownRatio)
        multiplier -= effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.Strength)
        strength = Mathf.Max (effect.effectvalue, strength);
      else if (effect.effecttype == Defs.EFFECTS.Adversity)
        adversity = Mathf.Max (effect.effectvalue, adversity);
    }
    // The bonus grows with the cube of the HP fraction: at half HP, Strength 50 yields 100 +
    // round(50*0.125) = 106 percent.
    if (strength > 0) {
      strength = 100 + Mathf.RoundToInt( 1f * strength * Mathf.Pow (1f*GetHP() / GetHPMax(), 3));
      Debug.LogFormat ("Pow by 2:{0}", Mathf.Pow (1f * GetHP () / GetHPMax (), 2));
      multiplier = multiplier * strength / 100;
      Debug.LogFormat ("multiplier:{0}", multiplier);
    }
    if (adversity > 0) {
      // Scales with missing HP. Adversity 40 at 50 of 100 HP gives 100 + round(40*50/100) = 120
      // percent, applied on top of any earlier multiplier.
      adversity = 100 + Mathf.RoundToInt( 1f * adversity * (GetHPMax () - GetHP ()) / GetHPMax ());
      multiplier = multiplier * adversity / 100;
    }
    // Relics adjust both the flat value and the multiplier by reference, after all effect
    // processing.
    RelicFunc.CalcAtk (this,CharacterRelics,ref atk, ref multiplier);
    // Negative flat attack is treated as 0, and the multiplier never drops below 50 percent, so
    // debuffs can at most halve a positive attack.
    atk = Mathf.Max (atk, 0) * Mathf.Max (multiplier, 50) / 100;
    return atk;
  }
  public int GetBasicAtk(){
    return characterStatus.ATK;
  }
  public virtual int GetDef(){
    int def =  characterStatus.DEF;
    foreach (var item in characterEquips.Items) {
		Equip equip = (Equip)item;
		if (equip.IsValid()) {
			def += equip.GetDef();
		}
    }
    def += characterSkillEffect.Stacks.GetDefCorrection ();
    int multiplier = 100;
    foreach (var effect in characterSkillEffect.Effects) {
      // Defence is then taken purely from current attack, returning immediately. This skips every
      // other defence effect, stacks already added, and the relic adjustment.
      if (effect.effecttype == Defs.EFFECTS.DefPosture)
        return GetAtk () * effect.effectvalue / 100;
      if (effect.effecttype == Defs.EFFECTS.defenceUp)
        def += effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.defenceDown)
        def -= effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.defenceUpRatio)
        multiplier += effect.effectvalue;
      else if (effect.effecttype == Defs.EFFECTS.defenceDownRatio)
        multiplier -= effect.effectvalue;
    }
    RelicFunc.CalcDef (this,CharacterRelics, ref def, ref multiplier);
    // The same floors as attack: flat defence at least 0 and a multiplier of at least 50 percent.
    def = Mathf.Max (def, 0) * Mathf.Max (multiplier, 50) / 100;
    return def;
  }
  public int GetBasicDef(){
    return characterStatus.DEF;
  }
  public virtual int GetHP(){
    return characterStatus.HP;
  }
  public virtual int GetHPMax(){
    return characterStatus.HPMax;
  }
  public virtual Attack CreateAttack(){
    // The element list starts and stays empty, so an attack built here is unelemented; only on-hit
    // effects gathered from valid equipment are carried.
    var elements = new List<Defs.ELEMENTS> ();
    var onHitEffects = new List<EffectParameter> ();
    characterEquips.Items.ForEach (x=> {
      if( x.IsValid())
        ((Equip)x).AddOnHitEffectList(ref onHitEffects);
    });
    return new Attack (GetAtk (), elements, onHitEffects, new List<EffectParameter>(),Defs.BATTLE_MOTION.slash, true);
  }
  /// <summary>
  /// Order matters. Element scaling comes first, then defence is subtracted (unless the attack has
  /// PENETRATION), then a damage effect overrides everything with its fixed value, then caps apply.
  /// </summary>
  public virtual int CalcDamage(Attack attack){
    int damage = attack.strength * GetElementDamageRate (attack.elements) / Defs.REGIST_BASE;
    if (!attack.elements.Exists (x => x == Defs.ELEMENTS.PENETRATION))
      damage -= GetDef ();
    if (attack.additionalEffectToOpponent.Exists (x => x.EffectID == Defs.EFFECTS.damage))
      damage = attack.additionalEffectToOpponent.Find (x => x.EffectID == Defs.EFFECTS.damage).EffectValue;
    int limit = damage;
    // With several DarkLordAura effects, the last one in the list sets the cap.
    characterSkillEffect.Effects.FindAll(x=> x.effecttype == Defs.EFFECTS.DarkLordAura).
        ForEach(x=> limit = x.effectvalue);
    // Keeps at least 1 HP: with 30 HP and immortal active, damage is capped at 29.
    if(characterSkillEffect.Effects.Exists (x => x.effecttype == Defs.EFFECTS.immortal))
        limit = Mathf.Min (limit, GetHP()-1);
    // Damage never goes negative, so strong defence yields 0 rather than healing.
    damage = Mathf.Max (Mathf.Min (damage, limit), 0);
    return damage;
  }
  /// <summary>
  /// Each element's value is clamped to [-2, 2] separately before summing, so the total can exceed
  /// that range when several elements are passed.
  /// </summary>
  public virtual int GetElementRegistValue(List<Defs.ELEMENTS> elements){
    int regist = 0;
    foreach (var item in elements) {
      regist += RegistFunc.GetElementRegistValue (this, item, characterEquips.Items, characterSkillEffect.Effects);
    }
    return regist;
  }
  public int GetElementDamageRate(List<Defs.ELEMENTS> elements){
    return RegistFunc.RegistValueToDamagePercent (GetElementRegistValue (elements));
  }
  /// <summary>
  /// Sums ratings from valid equipment and relics with no clamping; RegistValueToEffectPercent
  /// treats any value of 2 or more as full immunity.
  /// </summary>
  public virtual int GetEffectRegistValue(Effect effect){
    int regist = 0;
    foreach (var item in characterEquips.Items) {
		Equip equip = (Equip)item;
		if( equip.IsValid())
		regist += RegistFunc.GetRegistValue (equip.GetEffectRegist (effect.effecttype));
    }
    regist += RelicFunc.GetEffectRegistValue (this,CharacterRelics, effect.effecttype);
    return regist;
  }
  public int GetEffectRate(Effect effect){
    return RegistFunc.RegistValueToEffectPercent(GetEffectRegistValue ( effect));
  }
  /// <summary>
  /// After HP changes, reaching 0 or below triggers immortal first, then an unused phoenix relic,
  /// and otherwise BattleManager.OnDead. The two rescue paths return before NotifyChange, while the
  /// death path falls through to it.
  /// </summary>
  public virtual void ChangeHP(int val, Defs.DAMAGE_TYPE damageType){
	  characterStatus.ChangeHP (val);
	if (GetHP () <= 0) {
          if (characterSkillEffect.Effects.Exists (x => x.effecttype == Defs.EFFECTS.immortal)) {
					// This adds 1 to the current HP rather than setting it.
					characterStatus.ChangeHP(1);
					GameObject.Find("Managers").GetComponent<DirectionEffectManager>().CreateImmortalEffect (GetType () == typeof(Player));
					return;
				} else if (CharacterRelics.Exists (x => x.GetID () == (int)Defs.RELICS.phoenix)) {
					Relic relic = CharacterRelics.Find (x => x.GetID () == (int)Defs.RELICS.phoenix);
					if (relic.RemainEffect) {
						relic.SetUsed ();
						// Adds half the maximum HP, rounded up: HPMax 51 restores 26.
						characterStatus.ChangeHP ((GetHPMax () + 1) / 2);
						GameObject.Find("Managers").GetComponent<DirectionEffectManager>().CreateReviveEffect(GetType () == typeof(Player));
						return;
					} else {
						GameObject.Find ("Managers").GetComponent<BattleManager> ().OnDead (this,damageType);
					}
				} else {
					GameObject.Find ("Managers").GetComponent<BattleManager> ().OnDead (this,damageType);
				}
			}
	NotifyChange ();
  }
  /// <summary>
  /// Throws if lowering the maximum leaves HP at 0 or below; the maximum has already been changed
  /// by the time it throws.
  /// </summary>
  public virtual void ChangeHPMax(int val){
	  characterStatus.ChangeHPMax (val);
	if (GetHP () <= 0) {
		throw new InputWrongException ();
	}
	NotifyChange ();
  }
  bool _canAct = true;
  public bool canAct(){
    return _canAct;
  }
  /// <summary>
  /// Recomputes the action flag and total poison damage from the current effects. Each poison
  /// effect adds its own SLIP_RATIO percentage of max HP, so two poisons deal double.
  /// </summary>
  public void CheckSkillEffects(){
    _canAct = true;
    _slipDamage = 0;
    foreach (Effect effect in characterSkillEffect.Effects) {
      if (effect.effecttype == Defs.EFFECTS.paralyze ||
        effect.effecttype == Defs.EFFECTS.Stun ||
        effect.effecttype == Defs.EFFECTS.Topple)
        _canAct = false;
      if (effect.effecttype == Defs.EFFECTS.poison) {
        _slipDamage += (int)Mathf.Round( GetHPMax() * Defs.SLIP_RATIO/ 100f);
      }
    }
    NotifyChange ();
  }
  /// <summary>
  /// The death mark kills when its remaining time is 1 or less, before aging. The RemoveAll
  /// predicate then decrements every effect as a side effect and drops those reaching 0.
  /// </summary>
  public void RefleshTurn(){
    if (characterSkillEffect.Effects.Exists (x => x.effecttype == Defs.EFFECTS.death && x.EffectTime <= 1)) {
      ChangeHP (-GetHP(),Defs.DAMAGE_TYPE.death);
    }
    characterSkillEffect.Effects.RemoveAll (x => x.PassTurn() <= 0);
    NotifyChange ();
  }
  /// <summary>
  /// Performs the same incapacitation test as CheckSkillEffects without changing _canAct, so it can
  /// be queried freely.
  /// </summary>
  public bool canActNext(){
    bool canActNextTurn = true;
    foreach (Effect effect in characterSkillEffect.Effects) {
      if (effect.effecttype == Defs.EFFECTS.paralyze ||
        effect.effecttype == Defs.EFFECTS.Topple ||
        effect.effecttype == Defs.EFFECTS.Stun)
        canActNextTurn = false;
    }
    return canActNextTurn;
  }
  /// <summary>
  /// Each darkness effect subtracts its value from 100 percent, floored at 0: darkness 30 and 20
  /// give 50.
  /// </summary>
  public int GetAccuracy(){
    int acc = 0;
    foreach (Effect effect in characterSkillEffect.Effects) {
      if (effect.effecttype == Defs.EFFECTS.darkness)
        acc -= effect.effectvalue;
    }
    return Mathf.Max (0, 100 + acc);
  }
  /// <summary>
  /// Dodge values from dodgeUp effects add together without an upper cap.
  /// </summary>
  public int GetDodgeRate(){
    int dod = 0;
    foreach (Effect effect in characterSkillEffect.Effects) {
      if (effect.effecttype == Defs.EFFECTS.dodgeUp)
        dod += effect.effectvalue;
    }
    return Mathf.Max (0, dod);
  }
  /// <summary>
  /// Adds the effect with no resistance roll; relics may then change its duration. Silence also
  /// triggers the OnSilenced hook for subclasses.
  /// </summary>
  public void AddSkillEffect(Effect effect){
    characterSkillEffect.AddSkillEffect (effect);
    RelicFunc.FixSkillTime (this,CharacterRelics, effect);
    if (effect.effecttype == Defs.EFFECTS.silence) {
      OnSilenced ();
    }
  }
  /// <summary>
  /// Three independent rolls must all pass: the effect-resist percentage, the elemental damage rate
  /// (both on the REGIST_BASE scale), and for Topple a 0–99 roll. A Topple value of 30 succeeds on
  /// rolls 0 through 30, which is 31 of 100.
  /// </summary>
  public bool TryAddSkillEffect(Effect effect,List<Defs.ELEMENTS> elements){
    int rnd = Random.Range (0, Defs.REGIST_BASE);
    if (rnd >= GetEffectRate (effect))
      return false;
    rnd = Random.Range (0, Defs.REGIST_BASE);
    if (rnd >= GetElementDamageRate (elements))
      return false;
    rnd = Random.Range (0, 100);
    if (effect.effecttype == Defs.EFFECTS.Topple && rnd > effect.effectvalue)
      return false;
    AddSkillEffect (effect);
    NotifyChange ();
    return true;
  }
  public void ClearSkillEffects(){
    characterSkillEffect.ClearSkillEffects ();
    NotifyChange ();
  }
  protected virtual void OnSilenced(){
  }
  /// <summary>
  /// Returns the live list, so changes callers make affect this character directly and do not
  /// notify observers.
  /// </summary>
  public List<Effect> GetEffects(){
    return characterSkillEffect.Effects;
  }
  public bool IsEffect(Defs.EFFECTS effects){
    return characterSkillEffect.Effects.Exists (x => x.effecttype == effects);
  }
  public int GetSlipDamage(){
    return _slipDamage;
  }
  /// <summary>
  /// These clearing methods remove effects by Defs category membership and do not call
  /// NotifyChange.
  /// </summary>
  public void clearDebuff(){
    characterSkillEffect.Effects.RemoveAll (x => Defs.DEBUFF.Contains (x.effecttype));
  }
  public void clearBuff(){
    characterSkillEffect.Effects.RemoveAll (x => Defs.BUFF.Contains (x.effecttype));
  }
  public void clearGoodStatus(){
    characterSkillEffect.Effects.RemoveAll (x => Defs.GOOD_STATUS.Contains (x.effecttype));
  }
  public void clearBadStatus(){
    characterSkillEffect.Effects.RemoveAll (x => Defs.BAD_STATUS.Contains (x.effecttype));
  }
  /// <summary>
  /// The relic's on-get effect runs before the relic is added to the list.
  /// </summary>
  public void AddRelic(Relic relic){
    RelicFunc.OnGetEffect (this,relic);
    CharacterRelics.Add (relic);
    NotifyChange ();
  }
  public void RemoveRelic(Defs.RELICS relic){
    CharacterRelics.RemoveAll (x => x.GetID() == (int)relic);
    NotifyChange ();
  }
  public bool IsEquipMax(){
    return characterEquips.IsMax ();
  }
  /// <summary>
  /// Valid indices are 0 to PLAYER_EQUIP_MAX - 1; others throw InputWrongException.
  /// </summary>
  public Equip GetEquip(int index){
    if (index < 0 || index >= Defs.PLAYER_EQUIP_MAX)
      throw new InputWrongException ();
    return (Equip)characterEquips.Items [index];
  }
  public void ReplaceEquip(Equip equipGet,Equip equipDiscard){
    characterEquips.Replace (equipGet, equipDiscard);
    NotifyChange ();
  }
  public void AddEquip(Equip equipGet){
    characterEquips.Add (equipGet);
    NotifyChange ();
  }
  /// <summary>
  /// Invokes callbacks in registration order with this character.
  /// </summary>
  protected void NotifyChange(){
    observers.ForEach (x => x.Invoke (this));
  }
  public void AddObserver(System.Action<Character> func){
    observers.Add (func);
  }
  public void RemoveObserver(System.Action<Character> func){
    observers.Remove (func);
  }
}
