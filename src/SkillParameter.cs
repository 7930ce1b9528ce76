/*
 * Serializable definition of one player skill: power, elements, effects on user and opponent, a
 * silence flag, use count, shop data, rank, referenced ability and battle motion, all exposed
 * through getters.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// 技パラメーターを定義するクラス。
/// </summary>
/// <property> 変数に紐付ける、getterのみのインターフェイス </property>
public class SkillParameter
{
    [SerializeField] private string _Name = string.Empty;
    [SerializeField] private int _Power;
    /// <summary>
    /// Element is an array, so a skill may carry several elements or none.
    /// </summary>
    [SerializeField] private Defs.ELEMENTS[] _Element;
    [SerializeField] private EffectParameter[] _EffectToSelf;
    [SerializeField] private EffectParameter[] _EffectToOpponent;
    /// <summary>
    /// Whether the skill is usable while silenced; the check happens wherever the flag is read.
    /// </summary>
    [SerializeField] private bool _EnableOnSilence;
    [SerializeField] private int _ID;
    /// <summary>
    /// A plain int; nothing here counts it down or enforces it.
    /// </summary>
    [SerializeField] private int _TimesOfUse;
    [SerializeField] private Sprite _IconSprite;
    [SerializeField] private string _Instruction = string.Empty;
    [SerializeField] private int _Price;
    [SerializeField] private Defs.RARITY _Rarity;
    [SerializeField] private int _Rank;
    [SerializeField] private Defs.SKILL_ATTACK_REF_ABILITY _RefAbility;
    /// <summary>
    /// Same enum type that SoundManager.PlaySE maps to a sound effect.
    /// </summary>
    [SerializeField] private Defs.BATTLE_MOTION _Motion;

    #region Interface
    public string Name { get { return _Name; } }
    public int Power { get { return _Power; } }
    public Defs.ELEMENTS[] Element { get { return _Element; } }
    /// <summary>
    /// Effect arrays are returned without copying, so writes to their elements reach the stored
    /// skill.
    /// </summary>
    public EffectParameter[] EffectToSelf { get { return _EffectToSelf; } }
    public EffectParameter[] EffectToOpponent { get { return _EffectToOpponent; } }
    public bool EnableOnSilence { get { return _EnableOnSilence; } }
    public int ID { get { return _ID; } }
    public int TimesOfUse { get { return _TimesOfUse; } }
    public Sprite IconSprite { get { return _IconSprite; } }
    public string Instruction { get { return _Instruction; } }
    public int Price { get { return _Price; } }
    public Defs.RARITY Rarity { get { return _Rarity; } }
    public int Rank { get { return _Rank; } }
    public Defs.SKILL_ATTACK_REF_ABILITY RefAbility { get { return _RefAbility; } }
    public Defs.BATTLE_MOTION Motion { get { return _Motion; } }
    #endregion
}
